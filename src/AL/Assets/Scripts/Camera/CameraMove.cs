/*
 * Tweens this object's local position and rotation linearly to targetPos and targetAngles over one
 * second. When a tween finishes, it enables the object's SmoothFollow component and sets the flag
 * that IsAnimDone reports.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	public Vector3 targetPos;
	public Vector3 targetAngles;
	private bool isAnimDone;
	
	void Start () 
	{
		isAnimDone = false;
		iTween.MoveTo( gameObject, iTween.Hash( "time", 1.0f, "islocal", true, "x", targetPos.x, "y", targetPos.y, "z", targetPos.z, "easetype", iTween.EaseType.linear, "onCompleteTarget", gameObject, "onComplete", "MovementComplete" ) );
		iTween.RotateTo( gameObject, iTween.Hash( "time", 1.0f, "islocal", true, "x", targetAngles.x, "y", targetAngles.y, "z", targetAngles.z, "easetype", iTween.EaseType.linear, "onCompleteTarget", gameObject, "onComplete", "MovementComplete" ) );
	}
	
	
	/// <summary>
	/// Both tweens name this as their completion callback, so it runs once per tween, and each run
	/// sets the same flag and enables the same component.
	/// </summary>
	void MovementComplete()
	{
		isAnimDone = true;
		gameObject.GetComponent<SmoothFollow>().enabled = true;
	}
	
	
	public bool IsAnimDone
	{
		get
		{
			return isAnimDone;
		}
	}
}
