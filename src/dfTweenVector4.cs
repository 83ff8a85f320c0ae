/*
 * Tween component for Vector4 values: offset adds the two vectors, and evaluate interpolates x, y,
 * z and w independently through the inherited Lerp, so all four channels move with the same time
 * value.
 */
using UnityEngine;


[AddComponentMenu( "Daikon Forge/Tweens/Vector4" )]
public class dfTweenVector4 : dfTweenComponent<Vector4>
{
	#region Implementation

	public override Vector4 offset( Vector4 lhs, Vector4 rhs )
	{
		return lhs + rhs;
	}
	
	public override Vector4 evaluate( Vector4 startValue, Vector4 endValue, float time )
	{
		return new Vector4( 
			Lerp( startValue.x, endValue.x, time ),
			Lerp( startValue.y, endValue.y, time ),
			Lerp( startValue.z, endValue.z, time ), 
			Lerp( startValue.w, endValue.w, time )
		);
	}

	#endregion


}
