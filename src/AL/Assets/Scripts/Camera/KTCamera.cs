/*
 * Toggles the follow camera between a back view and a top view by rewriting SmoothFollow's
 * distance and height from the four public settings, but only once CameraMove reports IsAnimDone.
 */
using UnityEngine;

public class KTCamera : MonoBehaviour
{
	public float backDistance;
	public float backHeight;
	public float topDistance;
	public float topHeight;
	
	private Constants.CameraState state = Constants.CameraState.kCameraBack;
	
	
	public void SwitchCamera()
	{
		if( GetComponent<CameraMove>().IsAnimDone )
		{
			SmoothFollow follow = GetComponent<SmoothFollow>();
			state = state == Constants.CameraState.kCameraBack ? Constants.CameraState.kCameraTop : Constants.CameraState.kCameraBack;
			follow.distance = state == Constants.CameraState.kCameraBack ? backDistance : topDistance;
			follow.height = state == Constants.CameraState.kCameraBack ? backHeight : topHeight;
		}
	}
}
