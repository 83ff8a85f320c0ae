/*
 * Fills a dfPanel with one 130×40 cell per active gun, each named and skinned after the gun. It
 * keeps the coverflow selection and a BulletsNow/BulletsMax label in step. Start and
 * AddGunToScroller both build from GunDefinition.AllActivateGuns, and each selection change goes
 * through WeaponSelected.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollerGuns : MonoBehaviour {

	public ScrollerGuns()
	{
	
	}

    GameManager gameManager;
    List<GunDefinition> gunList;

    dfPanel scrollerPanel;
    
    public dfCoverflow cover;
    public dfLabel labelGunName;


	// Use this for initialization
	void Start () {

        gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;

       

        scrollerPanel = this.transform.GetComponent<dfPanel>();

        gunList=GunDefinition.AllActivateGuns();

        for (int i=0; i<gunList.Count;i++)
        {
            dfPanel cell = scrollerPanel.AddControl<dfPanel>();
            cell.Size = new Vector2(130, 40);
            cell.BackgroundSprite = gunList[i].Name;
            cell.name = gunList[i].Name;
           
        }

        if (gunList.Count == 1)
        {
            GunDefinition gun = gunList[0];
            labelGunName.Text = gun.BulletsNow + "/" + gun.BulletsMax;
        }

        WeaponSelected(null, cover.SelectedIndex);
        

	}

   
   public void AddGunToScroller(GunDefinition gun)
    {
       
        // Removes the first child until none remain, so the loop ends only once RemoveControl has
        // emptied Controls.
        while (scrollerPanel.Controls.Count>0)
        {
            dfControl panelChild = scrollerPanel.Controls[0];
            scrollerPanel.RemoveControl(panelChild);
            DestroyImmediate(panelChild.gameObject);
        }

        gunList.Clear();
       
        gunList = GunDefinition.AllActivateGuns();

        for (int i = 0; i < gunList.Count; i++)
        {
            dfPanel cell = scrollerPanel.AddControl<dfPanel>();
            cell.Size = new Vector2(130, 40);
            cell.BackgroundSprite = gunList[i].Name;
            cell.name = gunList[i].Name;

        }
        WeaponSelected(null, cover.SelectedIndex);

    }

   public void WeaponIndexPlus()
   {
       
            int index = cover.SelectedIndex;


           
            // Steps only while a next gun exists, e.g. with 3 guns, index 2 stays put.
            // WeaponIndexMinus likewise stops at 0.
            if (gunList.Count > (index+1))
            {

                WeaponSelected(null, index+1);
            }
       
       
    }

   public void WeaponIndexMinus()
   {
          int index = cover.SelectedIndex;
            if (index-1>=0)
            {
                
                WeaponSelected(null, index - 1);
            }
      
       
   }

   public void WeaponSelected(object sender, int weaponIndex)
   {
      // weaponIndex must lie within gunList. With no active guns, the call from Start throws
      // ArgumentOutOfRangeException.
      GunDefinition tempGun=gunList[weaponIndex];
      cover.SelectedIndex = weaponIndex;
       labelGunName.Text = tempGun.BulletsNow + "/" + tempGun.BulletsMax;

 
  }
}
