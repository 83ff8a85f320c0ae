/*
 * Shows the coin balance on the attached dfLabel: Start copies Coins from the first Shop found,
 * and ChangeChoins overwrites the text with a new amount.
 */
using UnityEngine;

public class CoinsControl : MonoBehaviour {
	#region Private variables
	
	dfLabel coinsLabel;
	#endregion
	
	#region Private methods
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		var shop = FindObjectOfType(typeof(Shop)) as Shop;
		this.coinsLabel = this.transform.GetComponent<dfLabel> ();
		
		if (shop != null)
			this.coinsLabel.Text = shop.Coins.ToString();
	}
	/// <summary>
	/// Changes the choins.
	/// </summary>
	/// <param name="coins">Coins.</param>
	public void ChangeChoins(int coins) {
		// Works only after Start, which fetches the label.
		this.coinsLabel.Text = coins.ToString();
	}
	#endregion
}
