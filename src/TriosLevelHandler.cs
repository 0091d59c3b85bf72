/*
 * Runs a scripted level sequence. On enable, a cutscene plays a shot animation and sends the two
 * dummy criminals running along splines. It then swaps to the first pickup point and the real
 * civilian, and raises ShowLevelObjective. ShowCriminals activates the second civilian and the
 * real criminals, then fades to black. While the screen is dark, listeners receive
 * OnExitPickingPosition and then SetPickUpPosition with the second pickup point, and the screen
 * fades back. The static events reach subscribers anywhere and are null-checked before raising.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TriosLevelHandler : MonoBehaviour
{
	public GameObject cutSceneCam;

	public GameObject dummyCriminals;
	public GameObject dummyCivilians;
	public GameObject pickingPosition1;
	public GameObject realCivilian;

	public GameObject realCriminals;
	public GameObject pickingPosition2;
	public GameObject realCivilian2;
	public float delayTime;

	public float fadeAmount;
	public float fadeDelay;
	public Image blackImage;
	Color temp;

	public delegate void ExitPickingPosition ();

	public static event ExitPickingPosition OnExitPickingPosition;

	public delegate void ShowObjective ();

	public static event ShowObjective ShowLevelObjective;

	public delegate void PickingUpPosition (Transform pickPoint);

	public static event PickingUpPosition SetPickUpPosition;

	void OnEnable ()
	{
		StartCoroutine (PoliceStationHandling ());
	}

	IEnumerator PoliceStationHandling ()
	{
		SetSound (true);

		realCriminals.SetActive (false);
		dummyCriminals.SetActive (true);
		cutSceneCam.SetActive (true);
		// The three waits add up to delayTime, so 6 gives 3.5 s before the shot, then 1 s, then
		// 1.5 s.
		yield return new WaitForSeconds (delayTime - 2.5f);
		dummyCivilians.transform.GetChild (0).GetComponent<Animation> ().Play ("GotShot");
		yield return new WaitForSeconds (1f);
		// Children 0 and 1 each need a splineMove and an Animation with a "run" clip.
		dummyCriminals.transform.GetChild (0).GetComponent<SWS.splineMove> ().StartMove ();
		dummyCriminals.transform.GetChild (1).GetComponent<SWS.splineMove> ().StartMove ();
		dummyCriminals.transform.GetChild (0).GetComponent<Animation> ().Play ("run");
		dummyCriminals.transform.GetChild (1).GetComponent<Animation> ().Play ("run");

		yield return new WaitForSeconds (1.5f);
		cutSceneCam.SetActive (false);
		dummyCriminals.SetActive (false);
		dummyCivilians.SetActive (false);

		pickingPosition1.SetActive (true);
		realCivilian.SetActive (true);
		SetSound (false);

		if (ShowLevelObjective != null) {
			ShowLevelObjective ();
		}
	}

	IEnumerator FadeInOutHandler ()
	{
		blackImage.transform.gameObject.SetActive (true);
		// temp starts as the default Color with all components zero, so the image is forced to
		// fully transparent black before fading in.
		temp.a = 0;
		blackImage.color = temp;
		blackImage.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		// Alpha rises by fadeAmount every fadeDelay until it exceeds 0.9; a step of 0.1 takes
		// about ten steps, and fadeAmount must be positive for the loop to end.
		while (temp.a <= 0.9f) {
			temp = blackImage.color;
			temp.a += fadeAmount;
			blackImage.color = temp;
			yield return new WaitForSeconds (fadeDelay);
		}
		// These events are raised only after the fade-in, while the image is mostly opaque.
		if (OnExitPickingPosition != null) {
			OnExitPickingPosition ();
		}

		if (SetPickUpPosition != null) {
			SetPickUpPosition (pickingPosition2.transform);
		}

		yield return new WaitForSeconds (1f);
		// The fade-out reverses the steps until alpha drops below 0.01, and then the image is
		// hidden.
		while (temp.a >= 0.01f) {
			temp = blackImage.color;
			temp.a -= fadeAmount;
			blackImage.color = temp;
			yield return new WaitForSeconds (fadeDelay);
		}
		blackImage.gameObject.SetActive (false);
	}

	void SetSound (bool check)
	{

	}

	public void ShowCriminals ()
	{
		// The coroutine first runs only to its 0.5 s wait, so the objects below become active
		// while the screen is still transparent.
		StartCoroutine (FadeInOutHandler ());

		realCivilian2.SetActive (true);
		realCriminals.SetActive (true);
	}

	public void ShowPickingPosition ()
	{
		pickingPosition2.SetActive (true);
	}

}
