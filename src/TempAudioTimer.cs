/*
 * Deactivates its own GameObject once the assigned AudioSource clip has had its full length to
 * play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TempAudioTimer : MonoBehaviour
{
	[HideInInspector]
	public AudioSource aSource;

	GameObject obj;

	void Awake ()
	{
		obj = transform.gameObject;

	}

	/// <summary>
	/// aSource needs a clip before this coroutine starts.
	/// </summary>
	public IEnumerator DeactivateTimer ()
	{
		yield return new WaitForSeconds (aSource.clip.length);
			

		obj.SetActive (false);

	}

}
