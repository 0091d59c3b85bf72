/*
 * Sets up the current level from a child LevelModel and announces its settings through static
 * events. OnEnable picks the child whose index equals GameConstants.currentLevel, copies its
 * flags, and starts three deferred steps: objective text, then weapons, activating the level
 * object and the start position, and after two seconds the level type with pickup position or
 * enemy count. Listeners must subscribe before these delays run out or they miss the calls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LevelHandler : MonoBehaviour {
    public delegate void LevelType(int type);
    public delegate void LevelObjectiveText(string text);
    public delegate void RobotWeapons();
    public delegate void StartPosition(Transform startPoint);
    public delegate void PickingUpPosition(Transform pickPoint);
    public delegate void EnemiesToKill(int enemyToKill);


    public static event LevelType SetLevelType;
    public static event LevelObjectiveText SetLevelObjectiveText;
    public static event RobotWeapons ShowWeaponary;
    public static event StartPosition SetStartPosition;
    public static event PickingUpPosition SetPickUpPosition;
    public static event EnemiesToKill SetEnemiesToKill;

    public LevelModel levelModel;

    public LevelModel robotBattleLevelModel;
    int currentLevel;


    bool isShootingLevel;
    bool isRescueLevel;
    bool isDualLevel;
    string objectiveText;
    Transform startPosition;
    Transform pickUpPosition;
    int criminalsToKill;
  
    void OnEnable()
    {

        currentLevel = GameConstants.currentLevel;

        // Values above TotalLevels are only logged here; the child lookup still uses the same
        // index.
        if (currentLevel > GameConstants.TotalLevels)
        {
            Debug.Log("PlayingWarRobots");
        }

        // The child index is the level number itself, so level 1 reads the second child and child
        // 0 is read only for level 0.
        levelModel = transform.GetChild(currentLevel).GetComponent<LevelModel>();
        startPosition = levelModel.startPosition;
        isShootingLevel = levelModel.isShootingLevel;
        isRescueLevel = levelModel.isRescueLevel;
        isDualLevel = levelModel.isDualLevel;
        objectiveText = levelModel.objectiveText;

        StartCoroutine(AddDelay());
        // Scheduled through Invoke rather than called directly, so listeners enabled in the same
        // frame can subscribe first.
        Invoke("SetObjectiveText", 0.0f);
        StartCoroutine(StartGamePlay(0.0f));
    }
    
    IEnumerator StartGamePlay(float time)
    {
        yield return new WaitForSeconds(time);

        StartCoroutine(SetGame());
    }
    
    IEnumerator AddDelay()
    {
        yield return new WaitForSeconds(2.0f);
        // The flags are checked independently, so a model with more than one set sends more than
        // one type, in the order 1, 2, 3.
        if (SetLevelType != null)
        {
            if (isShootingLevel)
            {
                SetLevelType(1);
            }
            if (isRescueLevel)
            {
                SetLevelType(2);
            }
            if (isDualLevel)
            {
                SetLevelType(3);
            }
        }

        // Pickup and enemy data are sent only for levels up to TotalLevels.
        if (GameConstants.currentLevel <= GameConstants.TotalLevels)
        { 
            SetPickingPosition();
        }
    }

    /// <summary>
    /// Rescue levels send only a pickup position; shooting levels send only the enemy count; dual
    /// levels send both.
    /// </summary>
    void SetPickingPosition()
    {
        if (isRescueLevel)
        {
            pickUpPosition = levelModel.pickingPosition;
            if (SetPickUpPosition != null)
            {
                SetPickUpPosition(pickUpPosition);
            }
        }
        else if (isShootingLevel || isDualLevel)
        {
            criminalsToKill = levelModel.criminalCount;
            if (isDualLevel)
            {
                pickUpPosition = levelModel.pickingPosition;
                if (SetPickUpPosition != null)
                {
                    SetPickUpPosition(pickUpPosition);
                }
            }

            if (SetEnemiesToKill != null)
            {
                SetEnemiesToKill(criminalsToKill);
            }
        }
    }

    IEnumerator SetGame()
    {
        Debug.Log("SetGame");
        // A zero wait still defers the rest of the coroutine to a later frame.
        yield return new WaitForSeconds(0.0f);
        if (isShootingLevel || isDualLevel)
        {
            if (ShowWeaponary != null)
            {
                ShowWeaponary();
            }
        }

        levelModel = transform.GetChild(currentLevel).GetComponent<LevelModel>();
        // Activates the chosen level child so its contents appear before the player is placed at
        // its start.
        levelModel.gameObject.SetActive(true); 
        // Started by name, so renaming spawn breaks this call without a compile error.
        StartCoroutine("spawn");
        
    }

    public void SetObjectiveText()
    {
        if (SetLevelObjectiveText != null)
        {
            SetLevelObjectiveText(objectiveText);
        }
    }

    void SpawnAtStartPosition()
    {
        if (SetStartPosition != null)
        {
            SetStartPosition(startPosition);
        }
    }
    
    IEnumerator spawn()
    {
        yield return new WaitForSeconds(0.0f);
        SpawnAtStartPosition();
    }
    
}
