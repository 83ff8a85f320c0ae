/*
 * Tween component for rotations: offset combines two rotations by quaternion multiplication, which
 * depends on order, and evaluate converts both ends to Euler angles and interpolates each axis
 * along the shorter way around.
 */
using UnityEngine;


[AddComponentMenu( "Daikon Forge/Tweens/Rotation" )]
public class dfTweenRotation : dfTweenComponent<Quaternion>
{
	#region Implementation

	public override Quaternion offset( Quaternion lhs, Quaternion rhs )
	{
		return lhs * rhs;
	}
	
	public override Quaternion evaluate( Quaternion startValue, Quaternion endValue, float time )
	{
		var start = startValue.eulerAngles;
		var end = endValue.eulerAngles;

		return Quaternion.Euler( LerpEuler( start, end, time ) );
	}

	private static Vector3 LerpEuler( Vector3 startValue, Vector3 endValue, float time )
	{
		return new Vector3(
			LerpAngle( startValue.x, endValue.x, time ),
			LerpAngle( startValue.y, endValue.y, time ),
			LerpAngle( startValue.z, endValue.z, time )
		);
	}

	/// <summary>
	/// The difference is wrapped into 0 to 360, then reduced by 360 above 180. For example, start
	/// 350 and end 10 give Repeat(-340) = 20, so the angle goes 350 to 370; start 10 and end 350
	/// give 340, which becomes -20.
	/// </summary>
	private static float LerpAngle( float startValue, float endValue, float time )
	{
		float deltaAngle = Mathf.Repeat( endValue - startValue, 360 );

		if( deltaAngle > 180 )
			deltaAngle -= 360;

		return startValue + ( deltaAngle * time );
	}

	#endregion


}
