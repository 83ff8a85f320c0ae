/*
 * Opens a purchase confirmation for a market item. Assigning Item sets the question text, plays
 * the dialog's "Show" tween if there is one and disables the market panel behind it. Assigning
 * null only stores the value.
 */
using UnityEngine; 
using System.Linq; 

public class ConfirmDialogMarket : MonoBehaviour 
{ 
	#region Inspector variables
	  
	public dfPanel panelMarket; 
	#endregion 

	#region Private variables 
	  
	MarketItem item; 
	#endregion 

	#region Public variables   

	public dfLabel label; 
	/// <summary> 
	/// Gets the object. 
	/// </summary> 
	/// <value>The object.</value> 
	public MarketItem Item { 

		get { 
			return item; 
		} 

		set { 
			this.item = value; 

			if (this.item != null) {  
				label.Text = "Are you sure? " + this.item.Name;  
				// Only the first tween named "Show" on this object is played.
				var tweener = this.transform 
					.GetComponents<dfTweenPlayableBase>() 
						.FirstOrDefault(i => i.TweenName == "Show");
				if (tweener != null)
				{
					tweener.Play();
				}

				panelMarket.IsEnabled = false;  
			} 
		} 

	}
	#endregion
}
