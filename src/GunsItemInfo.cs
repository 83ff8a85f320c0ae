/*
 * Shows in a label the name of the owned gun at the coverflow's selected index.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class GunsItemInfo : MonoBehaviour
{

    public dfCoverflow scroller;

    public List<string> descriptions;

	dfLabel label;
    
    public void Start()
    {
		// The names are loaded once, so later purchases are not picked up.
		descriptions = GunDefinition.AllActivateGunsName ();
        
        label = GetComponent<dfLabel>();
    }

    private void Update()
    {
        if (scroller == null || this.descriptions == null || this.descriptions.Count == 0)
        {
            return;
        }
        
        // With 4 names, index -1 shows the first and 7 shows the last.
        int index = Mathf.Max( 0, Mathf.Min( descriptions.Count - 1, scroller.selectedIndex) );
        
        label.Text = descriptions[index];
    }
}
