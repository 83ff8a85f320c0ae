/*
 * Marks a player on the radar with a label; RefreshLabelName copies the object's current name into
 * it, so a renamed player shows its new name.
 */
using UnityEngine;

public class RadarMarker : MonoBehaviour
{
	public string labelName;

	public void RefreshLabelName()
	{
		labelName = gameObject.name;
	}
}
