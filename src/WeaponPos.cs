/*
 * Holds two Inspector references, vrh and renderedObject, and has no behaviour of its own.
 */
using UnityEngine;

public class WeaponPos : MonoBehaviour
{

   public Transform vrh;
   public GameObject renderedObject;
}
