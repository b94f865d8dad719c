using UnityEngine;

/// <summary>
/// Debug OnGUI panel that lists the scene cameras and toggles each one on click.
/// </summary>
public class CameraDisabler : MonoBehaviour
{
	Camera[] cameras;	// An array of Camera objects to disable.
	
	public void OnGUI()
	{
	   if(GUI.Button(new Rect(250, 250, 200, 150), "Get Cameras"))
	   {
		  // Get all the cameras in the scene if we press Get Cameras.
		  cameras = UnityEngine.Object.FindObjectsOfType<Camera>();
	   }
	
	   int screenButton = 0;	// Allows us to position buttons on the screen.
	   
	   if(cameras != null)		// If there are any cameras in the scene, show help buttons.
	   {
		  // Iterate through all the cameras.
		  foreach(Camera camera in cameras)
		  {
			 // Create a button to allow us to disable/enable cameras.
			 if(GUI.Button(new Rect(100, 460 + (screenButton * 160), 200, 150), camera.name))
			 {
				// Invert the state of the camera.
				camera.enabled = !camera.enabled;
			 }
			 screenButton++;	// Increment the button position.
		  }
	   }
	}
}
