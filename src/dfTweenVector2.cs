/*
 * Tween component for Vector2 values: offset adds the two vectors, and evaluate interpolates x and
 * y separately with the inherited Lerp and rebuilds the vector.
 */
using UnityEngine;


[AddComponentMenu( "Daikon Forge/Tweens/Vector2" )]
public class dfTweenVector2 : dfTweenComponent<Vector2>
{
	#region Implementation

	public override Vector2 offset( Vector2 lhs, Vector2 rhs )
	{
		return lhs + rhs;
	}
	
	public override Vector2 evaluate( Vector2 startValue, Vector2 endValue, float time )
	{
		return new Vector2( 
			Lerp( startValue.x, endValue.x, time ),
			Lerp( startValue.y, endValue.y, time )
		);
	}

	#endregion


}
