/*
 * Slows the flying craft and shows the ground car button while it sits in a "conversion" trigger,
 * and restores both on leaving, on levels 1, 4, 6 and 9 only.
 */
using UnityEngine;

public class JetToRobotConversionTriger : MonoBehaviour {

    public FlightSystem FlightSystemhandler;
    public GameObject groundcarbutton;


    void OnTriggerStay(Collider other)
    {

        if ((GameConstants.currentLevel == 1) || (GameConstants.currentLevel == 4) || (GameConstants.currentLevel == 6) || (GameConstants.currentLevel == 9) )
       
        {

            if (other.gameObject.tag == "conversion")
            {

                // OnTriggerStay fires on every physics step inside the trigger, so this speed of 5
                // keeps being applied unless boost is held.
                if (!GamePlayManager.isBoostPressed)
                {
                    FlightSystemhandler.Speed = 5;
                }

                if (!groundcarbutton.activeInHierarchy)
                {
                    groundcarbutton.SetActive(true);
                }


            }
        }

    }
    void OnTriggerExit(Collider other)
    {
        if ((GameConstants.currentLevel == 1) || (GameConstants.currentLevel == 4) || (GameConstants.currentLevel == 6) || (GameConstants.currentLevel == 9))
        {
            // Leaving resets speed to 20 and hides the button whatever boost state was.
            if (other.gameObject.tag == "conversion")
            {
                FlightSystemhandler.Speed = 20;
                groundcarbutton.SetActive(false);
            }
        }
    }

} 
