/*
 * Opens a confirmation for buying or upgrading a Gun. Assigning a non-null Gun words the question
 * from its GunDefinition, plays the dialog's "Show" tween if there is one and disables the shop
 * panel behind it.
 */
using UnityEngine; 
using System.Linq; 

public class ConfirmDialogShop : MonoBehaviour 
{ 

	#region Private variables 
	  
	Gun gun; 
	#endregion 

	#region Public variables    
	/// <summary> 
	/// Gets the gun. 
	/// </summary> 
	/// <value>The gun.</value>  
	public Gun Gun  
	{  
		get { 
			return this.gun;  
		}  
		set {  
			this.gun = value; 
			if (this.gun != null) {              
				var gunDefinition = GunDefinition.FindByName(this.gun.GunName); 
				// No definition or level 0 means a first purchase; otherwise the text offers the
				// next level, e.g. level 1 asks about level 2.
				if (gunDefinition != null && gunDefinition.GunLevel != 0)
				{  
					label.Text = string.Format("Are you sure you want to update {0} to level {1}?", 
				                           gunDefinition.Name, 
				                           gunDefinition.GunLevel+1); 
				}
				else
					label.Text = "Are you sure? " + this.gun.GunName;  
				
				
				var tweener = this.transform 
					.GetComponents<dfTweenPlayableBase>()    
						.FirstOrDefault(i => i.TweenName == "Show");  
				if (tweener != null) 
				{    
					tweener.Play(); 
				} 
				 
				panelShop.IsEnabled = false;  
			} 
		} 
	} 
	
	/// <summary>
	/// Setting Gun uses both panelShop and label, so both must be assigned first.
	/// </summary>
	public dfPanel panelShop; 
	public dfLabel label;
	#endregion
}
