using UnityEngine;

/// <summary>
/// Fits the camera viewport to a 2:3 aspect with bars.
/// </summary>
public class UITESTE2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// set the desired aspect ratio

		float targetaspect = 2f/3f;

		// determine the game window's current aspect ratio

		float windowaspect = (float)Screen.width / (float)Screen.height;

		// current viewport height should be scaled by this amount

		float scaleheight = windowaspect / targetaspect;

		// obtain camera component so we can modify its viewport

		Camera camera = GetComponent<Camera>();



		// if scaled height is less than current height, add letterbox

		if (scaleheight < 1.0f)

		{

			Rect rect = camera.rect;



			rect.width = 1.0f;

			// For a 9:16 window, 0.5625 / 0.667 gives height 0.84 and y 0.08.
			rect.height = scaleheight;

			rect.x = 0;

			rect.y = (1.0f - scaleheight) / 2.0f;

			

			camera.rect = rect;

		}
		else
		// add pillarbox

		{
			// For a 3:4 window, scaleheight 1.125 gives width 0.889 and x 0.056.
			float scalewidth = 1.0f / scaleheight;

			Rect rect = camera.rect;



			rect.width = scalewidth;

			rect.height = 1.0f;

			rect.x = (1.0f - scalewidth) / 2.0f;

			rect.y = 0;

			

			camera.rect = rect;
		}
	}
}
