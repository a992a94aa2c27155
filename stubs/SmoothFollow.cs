// Stand-in for Unity's standard SmoothFollow camera script: while enabled, the camera stays behind and above its target, looking at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10, height = 5;

	void LateUpdate()
	{
		Vector3 back = Quaternion.Euler(new Vector3(0, target.eulerAngles.y, 0)) * Vector3.forward;
		transform.position = target.position - back * distance + Vector3.up * height;
		transform.LookAt(target);
	}
}
