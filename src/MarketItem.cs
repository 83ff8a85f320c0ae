/*
 * Attached to a market entry: clicking it registers the item with the scene's ConfirmDialogMarket.
 * Assigning Name stores a mapped name chosen by isSkyBlock instead of the given one. The
 * serialized itemName is returned as-is by the getter and goes through SetName only when Name is
 * assigned.
 */
using UnityEngine;

public class MarketItem : MonoBehaviour {

    [SerializeField]
    string itemName;

    /// <summary>
    /// The setter stores SetName's result, so Name reads back differently from what was assigned,
    /// e.g. "shooter3" reads back as "skyhuntingblockshooter3".
    /// </summary>
    public string Name { get { return itemName; } set { itemName = SetName(value); } }

    /// <summary>
    /// Uses the first ConfirmDialogMarket found. With none in the scene, the as-cast gives null and
    /// the assignment throws NullReferenceException.
    /// </summary>
    void OnClick()
    {
        (FindObjectOfType(typeof(ConfirmDialogMarket)) as ConfirmDialogMarket).Item = this;
    }


        /// <summary>
        /// Selects the branch in SetName: 0 gives the skyblock names, 2 gives the skyhunting names
        /// and any other value gives the plain names.
        /// </summary>
        int isSkyBlock=2;
        /// <summary>
        /// Only "shooter1" to "shooter7" are mapped, and any other input returns a single space.
        /// </summary>
        private string SetName(string objectName)
        {
            // 2 - hunting
            string skyName = " ";
            switch (isSkyBlock)
            {
                case 0:
                    switch (objectName)
                    {
                        case "shooter1": skyName = "skyblockshooter1"; break;
                        case "shooter2": skyName = "skyblockshooter2"; break;
                        case "shooter3": skyName = "skyblockshooter3"; break;
                        case "shooter4": skyName = "skyblockshooter4"; break;
                        case "shooter5": skyName = "skyblockshooter5"; break;
                        case "shooter6": skyName = "skyblockshooter6"; break;
                        case "shooter7": skyName = "skyblockshooter7"; break;
                        default: break;
                    }
                    break;
                case 2:
                    switch (objectName)
                    {
                        case "shooter1": skyName = "skyhuntingblockshooter1"; break;
                        case "shooter2": skyName = "skyhuntingblockshooter2"; break;
                        case "shooter3": skyName = "skyhuntingblockshooter3"; break;
                        case "shooter4": skyName = "skyhuntingblockshooter4"; break;
                        case "shooter5": skyName = "skyhuntingblockshooter5"; break;
                        case "shooter6": skyName = "skyhuntingblockshooter6"; break;
                        case "shooter7": skyName = "skyhuntingblockshooter7"; break;
                        default: break;
                    }
                    break;
                default:
            switch (objectName)
            {
                case "shooter1": skyName = "shooter1"; break;
                case "shooter2": skyName = "shooter2"; break;
                case "shooter3": skyName = "shooter3"; break;
                case "shooter4": skyName = "shooter4"; break;
                case "shooter5": skyName = "shooter5"; break;
                case "shooter6": skyName = "shooter6"; break;
                case "shooter7": skyName = "shooter7"; break;
                default: break;
            }
                    break;

            }
            return skyName;        
        }

	}
