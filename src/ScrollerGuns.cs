using UnityEngine;
using System.Collections.Generic;

public class ScrollerGuns : MonoBehaviour {

	public ScrollerGuns()
	{
	
	}

    GameManager sniperShoot;
    List<GunDefinition> glist;

    dfPanel scrollerPanel;
    
    public dfCoverflow cover;
    public dfLabel labelGunName;


	// Use this for initialization
	void Start () {

        sniperShoot = FindObjectOfType(typeof(GameManager)) as GameManager;

       

        scrollerPanel = this.transform.GetComponent<dfPanel>();

        glist=GunDefinition.AllActivateGuns();

        for (int i=0; i<glist.Count;i++)
        {
            dfPanel cel = scrollerPanel.AddControl<dfPanel>();
            cel.Size = new Vector2(130, 40);
            cel.BackgroundSprite = glist[i].Name;
            cel.name = glist[i].Name;
           
        }

        if (glist.Count == 1)
        {
            GunDefinition gun = glist[0];
            labelGunName.Text = gun.BulletsNow + "/" + gun.BulletsMax;
        }

        WeaponSelected(null, cover.SelectedIndex);
        

	}

   
   public void AddGunToScroller(GunDefinition gun)
    {
       
        while (scrollerPanel.Controls.Count>0)
        {
            dfControl panelChild = scrollerPanel.Controls[0];
            scrollerPanel.RemoveControl(panelChild);
            DestroyImmediate(panelChild.gameObject);
        }

        glist.Clear();
       
        glist = GunDefinition.AllActivateGuns();

        for (int i = 0; i < glist.Count; i++)
        {
            dfPanel cel = scrollerPanel.AddControl<dfPanel>();
            cel.Size = new Vector2(130, 40);
            cel.BackgroundSprite = glist[i].Name;
            cel.name = glist[i].Name;

        }
        WeaponSelected(null, cover.SelectedIndex);

    }

   public void WeaponIndexPlus()
   {
       
            int index = cover.SelectedIndex;


           
            if (glist.Count > (index+1))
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
      GunDefinition tempGun=glist[weaponIndex];
      cover.SelectedIndex = weaponIndex;
       labelGunName.Text = tempGun.BulletsNow + "/" + tempGun.BulletsMax;

 
  }
}
