/*
 * Cycles a material's main texture through an inspector array, wrapping at both ends; the array
 * must not be empty.
 */
using UnityEngine;

public class brisiMalaGlupaSkripta : MonoBehaviour 
{
	public Texture[] nizTextura;
	public Material terenMat;
	int counter=0;
		


	public void LeftTexture()
	{
		// Wraps from the first texture to the last, e.g. with 4 textures index 0 becomes 3.
		if (counter == 0)
		{
			counter = nizTextura.Length - 1;
		}
		else
		{
			counter--;
		}

		terenMat.mainTexture = nizTextura[counter];
	}

	public void RightTexture()
	{
		if (counter == nizTextura.Length - 1)
		{
			counter = 0;
		}
		else
		{
			counter++;
		}

		terenMat.mainTexture = nizTextura[counter];
	}

}
