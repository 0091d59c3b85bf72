/*
 * Fires a rocket on click and locks the fire button for ten seconds through a static event any
 * listener can subscribe to.
 */
using UnityEngine;
using System.Collections;

public class LauncherMechanics_Handler : MonoBehaviour {

    public GameObject rocketSpawn_Point;
    public GameObject rocket;

    public delegate void SetRocketFireButton(bool check);


    /// <summary>
    /// Static, so every launcher instance shares one set of button listeners.
    /// </summary>
    public static event SetRocketFireButton SetRocketButton;

    public void rocketLauncher_Clicked()
    {

        if (SetRocketButton != null)
        {
            SetRocketButton(false);
        }
        StartCoroutine(activeRocketButton());
        // Both coroutines start together, so the rocket spawns while the button is still disabled.
        StartCoroutine(delayedRocketFire());

    }

    IEnumerator activeRocketButton()
    {

        yield return new WaitForSeconds(10.0f);

        if (SetRocketButton != null)
        {

            SetRocketButton(true);
        }


    }

    IEnumerator  delayedRocketFire()
    {

        SoundManager.instance.SetRocketFiredSound(true);
        yield return new WaitForSeconds(0.0f);

        // Spawns at the spawn point but keeps the prefab's own rotation.
        Instantiate(rocket, rocketSpawn_Point.transform.position, rocket.transform.rotation);


    }

} 
