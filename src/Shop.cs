/*
 * Holds the coin balance and sells guns, health and ammo. Each change to Coins goes through the
 * setter, which plays the "Kasa" effect (through DfManager on level 0, otherwise through
 * GameManager). The setter also saves the balance to PlayerPrefs and pushes it to each active
 * CoinsControl. Awake loads the saved balance or seeds 1000, finds the "Info" label and picks the
 * audio path. Purchases check the balance, deduct the price, then grant the item and report on the
 * Info label.
 */
using UnityEngine;
using System;
using System.Linq;

public class Shop : MonoBehaviour
{

    public Shop()
	{

	}
    private int coins = 1000;
    public ScrollerGuns scrolerGuns;
    private bool inMain;

    /// <summary>
    /// The effect plays on every assignment, including spending, and each CoinsControl receives the
    /// new value.
    /// </summary>
    public int Coins
	{
       get { return coins; }
        set
        {
            if (inMain)
            { GameObject.FindGameObjectWithTag("DFManager").GetComponent<DfManager>().cm.PlayEffect("Kasa"); }
            else
            { GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>().CameraAudio.PlayEffect("Kasa"); }
            coins = value;
            PlayerPrefs.SetInt("Coins", coins);
            foreach (CoinsControl coinsControl in FindObjectsOfType(typeof(CoinsControl)))
            {

                coinsControl.ChangeChoins(value);
            }
        }
	}

    /// <summary>
    /// Sets the backing field directly, so loading the balance plays no sound and notifies no
    /// CoinsControl.
    /// </summary>
    private void Awake()
    {
        if (PlayerPrefs.HasKey("Coins"))
        {
            coins = PlayerPrefs.GetInt("Coins");
        }
        else
        {
            PlayerPrefs.SetInt("Coins", coins);
        }

        // Takes the first dfLabel named "Info". It stays null when no such label exists, and every
        // message path checks for that.
        info = (from inf in FindObjectsOfType(typeof(dfLabel)) where inf.name == "Info" select inf).FirstOrDefault() as dfLabel;


        // Level 0 selects the DfManager audio path in the Coins setter.
        int levelNumber = GameObject.FindGameObjectWithTag("Gui").GetComponent<dfInputManager>().levelNumber;
        if (levelNumber == 0) inMain = true;
    }

    public event ShopEventHandler WeaponActivated;
    public delegate void ShopEventHandler(GunDefinition weapon);
    public dfLabel info = null;

    /// <summary>
    /// Throws InvalidCastException for an unknown gun name. The cost is charged even when the gun
    /// is already active, and WeaponActivated fires in both cases. Only a newly activated gun is
    /// added to the scroller. E.g. 1000 coins and a cost of 300 leave 700.
    /// </summary>
    public void ActivatedGun(string gunName)
    {
        GunDefinition weapon = GunDefinition.FindByName(gunName);

        if (weapon == null)
        {
            throw new InvalidCastException();
        }
     
        if (Coins < weapon.Cost)
        {
            if (info != null)
            {
                info.Text = "Insufficient funds. Please get coins.";
                info.GetComponent<dfTweenFloat>().Play();
            }
            return;
        }
        Coins -= weapon.Cost;

        if (!weapon.Activate)
        {
            weapon.Activate = true;
            if (scrolerGuns != null)
                scrolerGuns.AddGunToScroller(weapon);
        }

        if (WeaponActivated != null) { WeaponActivated(weapon); }
    }




    /// <summary>
    /// Credits a fixed amount per product: shooter1 13, shooter2 40, shooter3 70, shooter4 145,
    /// shooter5 290, shooter6 700 and shooter7 1800. E.g. 1000 coins plus shooter4 gives 1145.
    /// Unknown products change nothing.
    /// </summary>
    public void AddGoldCoins(string product)
    {
       
            switch (product)
            {
                case "shooter1":
                    Coins += 13;
                if(info!=null)
                {
                    info.Text = string.Format("You got {0} pixel coins.", 13);
                    info.GetComponent<dfTweenFloat>().Play();
                }
                    break;
                case "shooter2":
                    Coins += 40;
                if(info!=null)
                {
                    info.Text = string.Format("You got {0} pixel coins.", 40);
                    info.GetComponent<dfTweenFloat>().Play();
                }
                    break;
                case "shooter3":
                    Coins += 70;
                    if (info != null)
                    {
                        info.Text = string.Format("You got {0} pixel coins.", 70);
                        info.GetComponent<dfTweenFloat>().Play();
                    }
                    break;
                case "shooter4":
                    Coins += 145;
                    if (info != null)
                    {
                        info.Text = string.Format("You got {0} pixel coins.", 145);
                        info.GetComponent<dfTweenFloat>().Play();
                    }
                    break;
                case "shooter5":
                    Coins += 290;
                    if (info != null)
                    {
                        info.Text = string.Format("You got {0} pixel coins.", 290);
                        info.GetComponent<dfTweenFloat>().Play();
                    }
                    break;
                case "shooter6":
                    Coins += 700;
                    if (info != null)
                    {
                        info.Text = string.Format("You got {0} pixel coins.", 700);
                        info.GetComponent<dfTweenFloat>().Play();
                    }
                    break;
                case "shooter7":
                    Coins += 1800;
                    if (info != null)
                    {
                        info.Text = string.Format("You got {0} pixel coins.", 1800);
                        info.GetComponent<dfTweenFloat>().Play();
                    }
                    break;
                
            
                default: break;
            }     
    }

    /// <summary>
    /// Does nothing without a GameManager in the scene. Costs 6 coins and sets Health to 100. It
    /// then relies on Helpers.SetShooter having stored the avatar in order to reset its
    /// HealthAndDamage.
    /// </summary>
    public void BuyMaxHealth()
    {
        GameManager gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        if (gameManager != null)
        {
            if (Coins < 6)
            {
                if (info != null)
                {
                    info.Text = "Insufficient funds. Please get coins.";
                    if (!info.IsVisible) info.IsVisible = true;
                    info.GetComponent<dfTweenFloat>().Play();
                }
                return;
            }
            Coins -= 6;

            gameManager.Health = 100;

            if (info != null)
            {
                info.Text = "You have successfully purchased  HEALTH";
                if (!info.IsVisible) info.IsVisible = true;
                info.GetComponent<dfTweenFloat>().Play();
            }
            Helpers.GetShooter().GetComponent<HealthAndDamage>().SetMaxHealth();
        } 
    }

    /// <summary>
    /// Uses the same 6-coin check and deduction as BuyMaxHealth but needs no GameManager, then
    /// calls GunDefinition.FullAmmo.
    /// </summary>
    public void FullAmmoForAllWeapons()
    {
        if (Coins < 6)
        {
            if (info != null)
            {
                info.Text = "Insufficient funds. Please get coins.";
                if (!info.IsVisible) info.IsVisible = true;
                info.GetComponent<dfTweenFloat>().Play();
            }
            return;
        }
        Coins -= 6;

        GunDefinition.FullAmmo();
        if (info != null)
        {
            info.Text = "You have successfully purchased  FULL AMMO";
            if (!info.IsVisible) info.IsVisible = true;
            info.GetComponent<dfTweenFloat>().Play();
            

        }
    }

}
