/*
 * The radar's centre: the GameObject of the local player, set by the GameManager and StatDisplay.
 */
using UnityEngine;

public class RadarMain : MonoBehaviour
{
	public GameObject target;
}
