/*
 * Shows health by pointing a quad's UVs at one of twelve stacked strips in a 256-pixel texture,
 * and turns the quad toward the main camera every half second. Each checkHitP call shows the strip
 * for index and then lowers index, down to strip 0. ResetHealth goes back to strip 11 and hides
 * the bar.
 */
using UnityEngine;
using System.Collections;

public class HealthBarTexture : MonoBehaviour {
	
	Camera cam = null;
	
	
	public int index = 11;
	
	int texRes = 256;

	Mesh mesh;
	float offset = 2.0f;
	float heightOfOne = 11.0f;
	float x2;
	float widthOfOne = 249.0f;
	Vector2[] uv = new Vector2[4];

	Vector2 texPos1 = new Vector2();
	Vector2 texPos2 = new Vector2();
	Vector2 texPos3 = new Vector2();
	Vector2 texPos4 = new Vector2();
	
	// Use this for initialization
	void Start () {
		renderer.enabled = false;
		
		x2 = (offset + widthOfOne)/texRes;
		
		mesh = gameObject.GetComponent<MeshFilter>().mesh;
		
		checkHitP();

		StartCoroutine( LookAtCamera() );
	}

	public void ResetHealth ()
	{
		index = 11;
		renderer.enabled = false;

		x2 = (offset + widthOfOne) / texRes;

		mesh = gameObject.GetComponent<MeshFilter>().mesh;

		checkHitP();
	}
	
	public void checkHitP()
	{
		if (index != -1)
		{
			mesh.uv = SetUV();
			index --;
		}
	}
	
	private Vector2[] SetUV()
	{
		// Strips are 11 px tall with 2 px gaps. For index 11, v runs from (256 − 143)/256 =
		// 113/256 to (256 − 132)/256 = 124/256, and u runs from 2/256 to 251/256.
		texPos1.Set(offset/texRes, (texRes - (index * (heightOfOne + offset))) /texRes);
		texPos2.Set(x2, (texRes - (index * (heightOfOne + offset)))/texRes);
		texPos3.Set(offset/texRes, (texRes - (index*offset + (index-1)*heightOfOne))/texRes);
		texPos4.Set(x2, (texRes - (index*offset + (index-1)*heightOfOne))/texRes);
		
		uv[0] = texPos1;
		uv[1] = texPos2;
		uv[2] = texPos3;
		uv[3] = texPos4;
		
		return uv;
	}

	public void SetVisible( bool vis )
	{
		renderer.enabled = vis;
	}

	IEnumerator LookAtCamera()
	{
		yield return null;
		
		while( true )
		{
			if( cam != null )
			{
				transform.LookAt( cam.transform.position );
			}
			else
			{
				cam = Camera.main;
			}
			
			yield return new WaitForSeconds( .5f );
		}
	}
}
