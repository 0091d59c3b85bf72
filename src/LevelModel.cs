/*
 * Per-level data component on each LevelHandler child, read when that level is enabled.
 */
using UnityEngine;

public class LevelModel : MonoBehaviour {

    public bool isShootingLevel;
    public bool isRescueLevel;
    public string objectiveText;
    public Transform startPosition;
    public Transform pickingPosition;
    public int criminalCount;
    public bool isDualLevel;
   
	
}
