/*
 * Runs a store screen that hides purchase buttons for products already owned. On enable it reads
 * PlayerPrefs flags, and a value of 1 means owned. When a purchase succeeds, it hides the buttons
 * that match the returned product id. A product click builds an id from the shared prefix plus a
 * postfix and only logs it. The back button plays the click sound and loads the GamePlay scene.
 */
using UnityEngine;
using PELDERIX.InApp;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoreHandler : MonoBehaviour, IGSSInAppPurchases {

	public GameObject removeAdsButton;
	public GameObject doubleTimeButton;
	public GameObject doubleStaminaButton;
	public GameObject doubleHealthButton;
	public GameObject doubleTimeButtonLevelFail;
	public GameObject doubleHealthButtonLevelFail;
	/// <summary>
	/// These ids are compared by exact string equality in PurchaseSuccessful, so an id that matches
	/// none of them is ignored.
	/// </summary>
	string removeAds = "com.pelderix.futuristic.airplane.robot.transform.war.remove_ads";
	string doubleTime = "com.pelderix.flying.robot.grand.city.wars.double_time";
	string doubleStamina = "com.pelderix.flying.robot.grand.city.wars.double_stamina";
	string doubleHealth = "com.pelderix.flying.robot.grand.city.wars.double_health";
	string prefix = "com.pelderix.flying.robot.grand.city.wars.";


	void OnEnable(){
		HideButtons ();
	}


	public void InAppClicked( string postfix){
		SoundManager.instance.PlayButtonClickSound ();
		string id = prefix + postfix;
		Debug.Log ("Going to Purchase " + id);
	}


	/// <summary>
	/// Double time and double health also hide their level-fail buttons here, but HideButtons
	/// checks only the four main buttons.
	/// </summary>
	public void PurchaseSuccessful(string id){
		if (id.Equals (removeAds)) {
			removeAdsButton.SetActive (false);
			Debug.Log ("Remove Ads Purchased");
		} else if (id.Equals (doubleTime)) {
			doubleTimeButton.SetActive (false);
			doubleTimeButtonLevelFail.SetActive (false);
			Debug.Log ("Double Time Purchased");
		} else if (id.Equals (doubleStamina)) {
			doubleStaminaButton.SetActive (false);
			Debug.Log ("Double Stamina Purchased");
		} else if (id.Equals (doubleHealth)) {
			doubleHealthButton.SetActive (false);
			doubleHealthButtonLevelFail.SetActive (false);
			Debug.Log ("Double Health Purchased");
		}
	}

	public void PurchaseFailed(string id){
		
	}

	/// <summary>
	/// Runs from OnEnable, so owned state is re-read each time the store object is enabled; a
	/// missing key reads as 0 and leaves its button visible.
	/// </summary>
	private void HideButtons(){
		if (PlayerPrefs.GetInt (MyPlayerPrefs.removeAds, 0) == 1) {
			removeAdsButton.SetActive (false);
		}
		if (PlayerPrefs.GetInt (MyPlayerPrefs.doubleTime, 0) == 1) {
			doubleTimeButton.SetActive (false);
		}
		if (PlayerPrefs.GetInt (MyPlayerPrefs.doubleStamina, 0) == 1) {
			doubleStaminaButton.SetActive (false);
		}
		if (PlayerPrefs.GetInt (MyPlayerPrefs.doubleHealth, 0) == 1) {
			doubleHealthButton.SetActive (false);
		}
	}


	public void BackButtonClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		// The click sound is started first, and the scene then loads asynchronously.
		SceneManager.LoadSceneAsync ("GamePlay");
	}
}
