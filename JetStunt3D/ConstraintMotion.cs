/*
 * Each physics step, cancels the rigidbody's velocity along local axes whose flag is false and
 * keeps it along axes whose flag is true, by applying the opposite velocity change.
 */
using UnityEngine;

[AddComponentMenu("Physics/Constrain Motion")]
public class ConstraintMotion : MonoBehaviour
{
	bool xMotion = true;
	bool yMotion = true;
	bool zMotion = true;
    
    public ConstraintMotion(){}
	
	void FixedUpdate ()
	{
	    Vector3 localSpeed = transform.InverseTransformDirection(rigidbody.velocity);
	    if (xMotion)
	        localSpeed.x = 0;
	    if (yMotion)
	        localSpeed.y = 0;
	    if (zMotion)
	        localSpeed.z = 0;
		
		// Account out the motion along the disallowed local axes
	    rigidbody.AddRelativeForce(-localSpeed, ForceMode.VelocityChange);
	}
}
