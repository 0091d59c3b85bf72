/*
 * Thins out traffic and civilians by level at scene start. On level 10, civilians are hidden at
 * once. After a 5-second wait, specific traffic cars are hidden depending on
 * GameConstants.currentLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrafficHandler : MonoBehaviour
{
	public GameObject[] trafficCars;
	public GameObject[] civilians;

	void Start ()
	{
		StartCoroutine (HandleTrafficCars ());
	}
	

	IEnumerator HandleTrafficCars ()
	{
		if (GameConstants.currentLevel == 10) {
			for (int i = 0; i < civilians.Length; i++) {
				civilians [i].SetActive (false);
			}
		}

		yield return new WaitForSeconds (5f);

		if (GameConstants.currentLevel == 0 || GameConstants.currentLevel == 9) {
			// Levels 0 and 9 keep only the first two cars; with five cars, for example, indices 2,
			// 3 and 4 are hidden.
			for (int i = 2; i < trafficCars.Length; i++) {
				trafficCars [i].SetActive (false);
			}
		} else if (GameConstants.currentLevel == 4) {
			// These fixed indices need the array to be long enough, and level 6 needs at least
			// five cars; levels not listed hide nothing.
			trafficCars [3].SetActive (false);
		} else if (GameConstants.currentLevel == 6) {
			trafficCars [2].SetActive (false);
			trafficCars [3].SetActive (false);
			trafficCars [4].SetActive (false);

		} else if (GameConstants.currentLevel == 2) {
			trafficCars [0].SetActive (false);
			trafficCars [1].SetActive (false);
		} else if (GameConstants.currentLevel == 16) {
			trafficCars [2].SetActive (false);
		}
	}

}
