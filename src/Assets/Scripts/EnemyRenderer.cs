/*
 * Tells the parent Enemy to remove itself when this renderer is no longer seen by any camera.
 */
using UnityEngine;

public class EnemyRenderer : MonoBehaviour{
	public Enemy parent;
	
	void OnBecameInvisible()
	{
		parent.Remove();
	}
}
