using UnityEngine;

/// <summary>
/// On the robotSelection object. Picking a robot starts the chosen level with it.
/// </summary>
public class RobotSelectionHandler : MonoBehaviour
{
	public void RobotSelected(int robot)
	{
		SoundManager.instance.PlayButtonClickSound();
		GameConstants.currentRobot = robot;
		GameConstants.PlayLevel = true;
		UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");
	}
}
