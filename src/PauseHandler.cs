using UnityEngine;

/// <summary>
/// The pause dialogue's buttons. GpUiManager.ShowPauseDialogue nearly stops time, so both buttons
/// set the time scale back to 1.
/// </summary>
public class PauseHandler : MonoBehaviour
{
	public delegate void ResumeGame(GameObject dialogueReference);
	public delegate void RestartButtonPressed();

	public static event ResumeGame ShowGameControls;
	public static event RestartButtonPressed OnRestartPressed;

	public void ResumePressed()
	{
		SoundManager.instance.PlayButtonClickSound();
		Time.timeScale = 1;

		if (ShowGameControls != null)
		{
			ShowGameControls(gameObject);
		}
	}

	public void RestartPressed()
	{
		GameConstants.PlayLevel = true;
		Time.timeScale = 1;
		SoundManager.instance.PlayButtonClickSound();

		if (OnRestartPressed != null)
		{
			OnRestartPressed();
		}
	}
}
