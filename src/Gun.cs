/*
 * Runs one shop entry for the gun whose GameObject name matches a GunDefinition. Awake restores
 * the level saved in PlayerPrefs under that name into the shared GunDefinition table, and Start
 * then fills the price text and stat sliders from it. onActivatedGun handles a purchase or upgrade
 * by raising the level, refreshing the UI and saving the new level.
 */
using UnityEngine;
using System.Linq;

public class Gun : MonoBehaviour {
    public int MaxGunLevel = 2;

    public dfButton cena;
    public dfSlider firerate;
    public dfSlider metci;
    public dfSlider snaga;

    bool isGunActive;

    string gunName = string.Empty;

    /// <summary>
    /// Setting true also marks the matching GunDefinition active.
    /// </summary>
    public bool IsGunActive
    {
        get
        {
            return this.isGunActive;
        }
        set
        {
            this.isGunActive = value;
            if (value)
            {
				GunDefinition.ActivateByName ( this.gunName );
            }
        }
    }

    public string GunName
    {
        get
        {
            return this.gunName;
        }
        set
        {
            gunName = value;
        }
    }

	void Awake() {

		// This name is the key for both PlayerPrefs and GunDefinition lookups.
		this.GunName = this.transform.name;
		
		// Any saved key, even level 0, means the gun is owned.
		if ( PlayerPrefs.HasKey ( GunName ) )
		{
			int level = PlayerPrefs.GetInt ( this.GunName );

            this.IsGunActive = true;

			if ( level > 0 )
				GunDefinition.UpgradeByName ( this.GunName, level );

            if (level == this.MaxGunLevel)
            {
                this.GetComponent<dfButton>().IsEnabled = false;
            }
		}
		else
			PlayerPrefs.GetInt ( GunName, 0 );
	}

    void Start()
    {
		GunDefinition gun = GunDefinition.FindByName(this.gunName);
        
        // Unowned guns show the buy price and owned ones the next upgrade price; for example, AK47
        // at level 1 costs 26 for level 2.
        if (gun.Activate)
        {
            if (gun.GunLevel < this.MaxGunLevel)
            {
                this.cena.Text = gun.Cost + " pixel coins to level " + (gun.GunLevel + 1).ToString();
            }
            else
            {
                this.cena.Text = "No more update!";
            }
        }
        else
        {
            this.cena.Text = gun.Cost.ToString() + " pixel coins, buy now";
        }

		// 30 rounds give 0.75 on this bar, and Hellfire's 100 would give 2.5, so it is fixed at 1.
		if(gunName != "Hellfire")
			this.metci.Value = gun.BulletsMax / 40f;
		else
			this.metci.Value = 1;

        this.snaga.Value = gun.Damage / 100f;
        // A Pause of 0.1 fills the fire-rate bar to 0.9.
        this.firerate.Value = 1f - gun.Pause;
    }

    public void onActivatedGun(GunDefinition gun)
    {
        // Each entry receives every activation and ignores other guns.
        if (gun.Name != GunName)
            return;

        int gunLevel = 0;

        // An owned gun moves up one level, and an unowned one is bought at level 0.
        if (IsGunActive)
            gunLevel = gun.GunLevel + 1;
        else
            IsGunActive = true;

        GunDefinition.UpgradeByName(GunName, gunLevel);

        // A Glock bought at level 0 ends with BulletsNow 12 instead of 6.
        gun.BulletsNow = gun.BulletsMax;

        if (gunLevel < this.MaxGunLevel)
        {
            this.cena.Text = gun.Cost + " pixel coins to level " + (gunLevel + 1).ToString();
        }
        else
        {
            this.cena.Text = "No more update!";
        }

		if(gunName != "Hellfire")
			this.metci.Value = gun.BulletsMax / 40f;
		else
			this.metci.Value = 1;

        this.snaga.Value = gun.Damage / 100f;
        this.firerate.Value = 1f - gun.Pause;

        if (gunLevel == this.MaxGunLevel)
        {
            GetComponent<dfButton>().IsEnabled = false;
        }

        //**************** saving gun level here *****************

        PlayerPrefs.SetInt(gunName, gunLevel);

        GameManager gm = FindObjectOfType(typeof(GameManager)) as GameManager;

        // The message is skipped when no dfLabel named Info exists.
        dfLabel infoLabel = (from inf in FindObjectsOfType(typeof(dfLabel))
                             where inf.name == "Info"
                             select inf).FirstOrDefault() as dfLabel;

        if (infoLabel != null)
        {
            if (gunLevel == 0)
            {
                infoLabel.Text = "You have successfully purchased " + gun.Name;
            }
            else
            {
                infoLabel.Text = string.Format("You have successfully updated {0} to level {1} ", gun.Name, gunLevel);
            }

            if (infoLabel.IsVisible == false)
                infoLabel.IsVisible = true;

            infoLabel.GetComponent<dfTweenFloat>().Play();
        }
    }

	void OnClick()
	{
		if ( !string.IsNullOrEmpty ( this.GunName ) )
			( FindObjectOfType ( typeof ( ConfirmDialogShop ) ) as ConfirmDialogShop ).Gun = this;
	}

    public void clickGun()
    {
        // Does nothing when the scene has no Shop.
        Shop shop = FindObjectsOfType(typeof(Shop)).FirstOrDefault() as Shop;

        if (shop != null)
        {
            shop.ActivatedGun(GunName);
        }
    }
}
