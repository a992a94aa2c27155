using UnityEngine;

/// <summary>
/// Start has no body, so attaching this component has no effect at runtime.
/// </summary>
public class AnchorUpdate : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
}
