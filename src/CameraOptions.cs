/*
 * Marks the camera the options menu belongs to; the GameManager keeps a reference to it.
 */
using UnityEngine;

public class CameraOptions : MonoBehaviour
{
}
