using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level objective dialogue. OK hands the dialogue to listeners, which hide it and show the
/// game controls.
/// </summary>
public class ObjectiveDialogueHandler : MonoBehaviour
{
	public delegate void ShowGameControls(GameObject dialogueReference);

	public static event ShowGameControls ShowControls;

	public Text objectiveText;

	public void SetObjectiveText(string text)
	{
		objectiveText.text = text;
	}

	public void OkPressed()
	{
		SoundManager.instance.PlayButtonClickSound();

		if (ShowControls != null)
		{
			ShowControls(gameObject);
		}
	}
}
