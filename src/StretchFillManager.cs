/*
 * Copies the CrossData.stretchOn setting into the camera's PixelPerfectCamera stretchFill flag
 * once, at start.
 */
using UnityEngine;
using UnityEngine.U2D;

public class StretchFillManager : MonoBehaviour
{
	public GameObject camera;

	void Start ()
	{
		if (CrossData.stretchOn) 
		{
			camera.GetComponent<PixelPerfectCamera>().stretchFill = true;
		}
		else
		{
			camera.GetComponent<PixelPerfectCamera>().stretchFill = false;
		}
	}
}
