/*
 * Hides this lock object at start when checking is enabled and the player's level has reached the
 * configured level.
 */
using UnityEngine;

public class TransformationLockHandler : MonoBehaviour
{
	
	public bool shouldCheckLock;
	public int currentLevel;
	public Animation _animation;

	// Use this for initialization
	void Start ()
	{
		
		if (shouldCheckLock) {
			if (GameConstants.currentLevel >= currentLevel) {
				this.gameObject.SetActive (false);
				
			}
		}
	}
	
}
