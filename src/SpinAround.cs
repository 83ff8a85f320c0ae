/*
 * Orbits this object around its parent's position on the world z axis, turning one degree per
 * second. rotateForward picks the direction.
 */
using UnityEngine;

public class SpinAround : MonoBehaviour
{
   public bool rotateForward = true;

   void Update()
   {
      if (rotateForward)
      {
         transform.RotateAround(transform.parent.position, Vector3.forward, Time.deltaTime);
      }
      else
      {
         transform.RotateAround(transform.parent.position, Vector3.back, Time.deltaTime);
      }
         
   }
}
