/*
 * Marks the player as climbing while inside the ladder trigger and clears the climbing state on
 * exit, writing flags straight onto the player's walker component.
 */
using UnityEngine;

public class Ladder : MonoBehaviour {

    // Parameters
    [Tooltip("If false, climbing footstep sounds won't be played.")]
    public bool                 playClimbingAudio = true;

    private GameObject playerObj;
    private InputControl InputComponent;
    // Use this for initialization
    void Start() {
        // Finds the player through the main camera's CameraControl, so a main camera with that
        // component must exist before Start.
        playerObj = Camera.main.transform.GetComponent<CameraControl>().playerObj;
        InputComponent = playerObj.GetComponent<InputControl>();
     }

    void OnTriggerStay(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {
            FPSRigidBodyWalker rigidBodyWalker = playerObj.GetComponent<FPSRigidBodyWalker>();
            // Set again on every physics step the player stays in the trigger.
            rigidBodyWalker.climbing = true;
            if (!playClimbingAudio)
                rigidBodyWalker.noClimbingSfx = true;

            // Near-zero vertical input (below 0.1 either way) with crouch held drops crouch, so
            // the player does not stay crouched while idle on the ladder.
            if (Mathf.Abs(rigidBodyWalker.inputY) < 0.1f && InputComponent.crouchHold)
            {
                rigidBodyWalker.crouchState = false;

            }

        }

    }

   
    void OnTriggerExit(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {
            FPSRigidBodyWalker rigidBodyWalker = playerObj.GetComponent<FPSRigidBodyWalker>();

            rigidBodyWalker.climbing = false;
            // Pushes the landing start a quarter second ahead of the exit time.
            rigidBodyWalker.landStartTime = Time.time + 0.25f;
            rigidBodyWalker.jumpBtn = false;

            rigidBodyWalker.noClimbingSfx = false;
        }

    }

}
