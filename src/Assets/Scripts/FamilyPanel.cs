/*
 * Shows each panel slot only if the family member with number slot index plus one is unlocked.
 */
using UnityEngine;

public class FamilyPanel : MonoBehaviour
{
	public GameObject[] familyMembers;

	void Start ()
	{
		
	}
	
	public void CheckForVisibleMembers()
	{
		for (int i = 0; i < familyMembers.Length; i++) 
		{
			familyMembers[i].SetActive(Controller.IsFamilyMemberUnlocked(i + 1));
		}
	}
}
