/*
 * Handles one bomb type in the shop, named after its GameObject and tied to the GunDefinition of
 * the same name. Awake restores the saved bomb count from PlayerPrefs and activates the bomb.
 * Start fills the price button and stat sliders, and a click passes the name to the first Shop in
 * the scene. onActivatedBomb, called with the bought definition, adds three bombs, saves the
 * count, refreshes the widgets and shows the Info label.
 */
using UnityEngine; 
using System.Linq; 
public class Bomb : MonoBehaviour { 
	#region Inspector variables 

	public int MaxBombLevel = 2; 
	#endregion 

	#region Private variables 

	string bombName = string.Empty; 

	bool isBombActive = false; 
	#endregion 

	#region GUI Widget  

	public dfButton cena; 
	public dfSlider firerate; 
	public dfSlider metci; 
	public dfSlider snaga;  
	#endregion 

	#region Public variables 
	/// <summary> 
	/// Gets or sets a value indicating whether this instance is gun active. 
	/// </summary> 
	/// <value><c>true</c> if this instance is gun active; otherwise, <c>false</c>.</value> 
	public bool IsBombActive {  
		get { 
			return this.isBombActive;  
		}  
		// Setting true also activates the matching GunDefinition by name; setting false only
		// clears the flag.
		set { 
			this.isBombActive = value; 
			if (value == true) 
				GunDefinition.ActivateByName(this.bombName); 
		} 
	} 

	/// <summary>
	/// Gets or sets the name of the gun.
	/// </summary>
	/// <value>The name of the gun.</value>
	public string BombName {
		get {
			return this.bombName;
		}
		set {
			this.bombName = value;
		}
	}
	#endregion

	#region Private methods


	/// <summary>
	/// Awakes the gun.
	/// </summary>
	void Awake()
	{
		// setting the name of the gun 
		this.BombName = this.transform.name; 

		// A saved key marks a bomb bought earlier, and its int value is the total bomb count.
		if (PlayerPrefs.HasKey(this.BombName)) 
		{ 
			// Data for have been saved previously, I need to take it and 
			// set the gun flags to active. 
			this.IsBombActive = true; 

			// Reading the number of bullets the user has on hand. 
			int bulletCount = PlayerPrefs.GetInt(this.BombName); 
			// Find the gun definition and separate the bulletCount into values that 
			//  can be assigned to the gun definition. 
			GunDefinition gd = GunDefinition.FindByName(bombName); 
			// Splits the total into a full clip plus reserve; for example, 7 bombs with a clip of
			// 3 give BulletsNow 3 and BulletsMax 4, while 2 bombs give 2 and 0.
			if (bulletCount > gd.BulletsInClip) { 
				gd.BulletsNow = gd.BulletsInClip; 
				gd.BulletsMax = bulletCount - gd.BulletsInClip; 
			}
			else { 
				gd.BulletsNow= bulletCount; 
				gd.BulletsMax = 0; 
			} 
		} else { 
			PlayerPrefs.GetInt (this.BombName, 3); 
		} 
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() 
	{  
		// Start runs after Awake, so BombName is already set. A name with no definition would
		// throw on the dereferences below.
		GunDefinition definition = GunDefinition.FindByName (bombName); 
		// setting gui label info 
		cena.Text = definition.Cost.ToString() + " pixel coins, buy 3 bombs"; 
		// Damage is divided by 100 to fit the slider, so 40 damage shows as 0.4. The fire-rate
		// slider shows 1 minus the pause, so shorter pauses read higher.
		snaga.Value = (float)definition.Damage / 100; 
		firerate.Value = 1 - definition.Pause;   
	}

	/// <summary>
	/// Ons the activated bomb.
	/// </summary>
	/// <param name="gun">Gun.</param>
	public void onActivatedBomb(GunDefinition gun) 
	{ 
		// if the message arrived to a non-applicable gun, go out. 
		if (gun.Name != this.BombName) return; 
		// Here I activate this gun for usage. 
		if (this.IsBombActive == false) 
			this.IsBombActive = true; 

		// add 3 bombs to the ammo. 
		int totalBullets = gun.BulletsNow + gun.BulletsMax + 3; 
		// Three bombs are added to everything held and the sum is split again; for example, 2 in
		// the clip plus 0 in reserve with a clip of 3 makes 5, which becomes 3 and 2.
		if (totalBullets > gun.BulletsInClip) { 
			gun.BulletsNow = gun.BulletsInClip; 
			gun.BulletsMax = totalBullets - gun.BulletsInClip; 
		} else { 
			gun.BulletsNow = totalBullets; 
			gun.BulletsMax = 0; 
		} 
		PlayerPrefs.SetInt(this.BombName, totalBullets);

		// setting gui label info 
		cena.Text = gun.Cost + " pixel coins to buy 3 bombs "; 
		snaga.Value = (float)gun.Damage / 100; 
		firerate.Value = 1 - gun.Pause;  

		// Takes the first dfLabel named "Info" in the scene; without one, only the message is
		// skipped and the ammo change still stands.
		var lbl = FindObjectsOfType(typeof(dfLabel))
			.Where(inf => inf.name == "Info").FirstOrDefault() as dfLabel; 
		if (lbl != null) { 
			lbl.Text = "You have successfully purchased  3x " + gun.Name; 
			if (!lbl.IsVisible) 
				lbl.IsVisible = true; 
			// The Info label must carry a dfTweenFloat, or GetComponent returns null and Play
			// throws.
			lbl.GetComponent<dfTweenFloat>().Play(); 
		} 
	} 

	/// <summary> 
	/// Raises the click event. 
	/// </summary> 
	void OnClick() { 

		// Clicks are ignored while BombName is still empty, that is, before Awake has run.
		if (!string.IsNullOrEmpty(this.BombName)) { 
			clickGun();  
		}  
	} 


	/// <summary>
	/// Clicks the gun.
	/// </summary>
	public void clickGun() 
	{ 
		// With no Shop in the scene the click does nothing.
		var shop=FindObjectsOfType(typeof(Shop)).FirstOrDefault() as Shop; 
		if (shop != null) shop.ActivatedGun(this.BombName); 
	} 
	#endregion 
}
