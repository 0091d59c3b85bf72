using UnityEngine;

/// <summary>
/// Trigger at a level's final spot. The player entering it raises LevelCompleteHandler.
/// </summary>
public class FinalSpotHandler : MonoBehaviour
{
	public delegate void LevelComplete();

	public static event LevelComplete LevelCompleteHandler;

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			if (LevelCompleteHandler != null)
			{
				LevelCompleteHandler();
			}
		}
	}
}
