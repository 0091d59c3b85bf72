/*
 * Forwards damage this collider receives to the player's FPSPlayer, passing null and false as the
 * remaining arguments.
 */
using UnityEngine;

public class LeanColliderDamage : MonoBehaviour {


    private FPSPlayer FPSPlayerComponent;
	// Use this for initialization
	void Start () {
        FPSPlayerComponent = Camera.main.GetComponent<CameraControl>().playerObj.GetComponent<FPSPlayer>();
	}

    public  void ApplyDamage(float damage)
    {
        FPSPlayerComponent.ApplyDamage(damage, null, false);
    }

} 
