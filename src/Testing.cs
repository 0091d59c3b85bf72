/*
 * Plays the shared button click sound when ButtonClicked is invoked, and does nothing else.
 */
using UnityEngine;
using PELDERIX.AnalyticsSpace;
using PELDERIXAds;
using PELDERIX.TransformationRobot;
using UnityEngine.SceneManagement;
using DG.Tweening;
using PELDERIX.InApp;
using GoogleMobileAds.Api;

public class Testing : MonoBehaviour {

	public void ButtonClicked(){
		SoundManager.instance.PlayButtonClickSound ();
	}
}
