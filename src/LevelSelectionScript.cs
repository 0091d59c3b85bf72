/*
 * Drives the level selection menus for two missions. Lock icons are hidden from saved PlayerPrefs
 * values on Awake; clicking a card either loads GamePlay directly or opens robot selection,
 * depending on the selected mission and how far it is unlocked. Video-based unlocks go through an
 * Android activity call and come back through the string callbacks, which parse the level number.
 * levelNo carries the chosen level from the click handlers to startWatchVideoLevel, so one of
 * those must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;


public class LevelSelectionScript : MonoBehaviour,IGSSInAppPurchases
{

    public GameObject[] icons2;

    
    public Transform levelCards;
    public Transform levelCards2;
    public GameObject unlockAllButton;
    public GameObject unlockAllButton2;
    public GameObject levelSelection1;
    public GameObject levelSelection2;

    int levelNo = 0;

    public GameObject _missionLock;
    public GameObject buydialog;
    public static bool levelUnlocked;

    public GameObject levelSelectionCam;

    public GameObject realLoading;


    public GameObject simpleLevels;
    public GameObject robotSelection;
    public GameObject dummyEnv;

    public bool comingFromPurchase;

    public GameObject UnlockBtn;
    public GameObject UnlockPanel;
    public GameObject[] lockIcons;
    void OnEnable()
    {
    
    }

    void Awake()
    {
        print(GameConstants.currentLevel);
        for (int i = 0; i < lockIcons.Length; i++)
        {
            // A per-level "level{n}" key set to 1 hides the icons at index n - 1, so "level3"
            // hides index 2.
            if (PlayerPrefs.GetInt("level" + (i + 1)) == 1)
            {
                print(i);
                lockIcons[i].SetActive(false);
                icons2[i].SetActive(false);
            }
        }

        unlockLevels();
    }

    public void unlockLevels()
    { 
        // Every index up to the saved "CLevel" is unlocked: with CLevel 2, indexes 0, 1 and 2 are
        // hidden; with no saved value index 0 still is.
        for (int i = 0; i < lockIcons.Length; i++)
        {
            if (PlayerPrefs.GetInt("CLevel") >= i)
            {
                lockIcons[i].SetActive(false); 
                icons2[i].SetActive(false); 
            }

        } 
    } 

    public void backButtonPressed()
    {

       SoundManager.instance.PlayButtonClickSound();

        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("GamePlay");
        
    }

    public void watchVideoToPlay(int value)
    {

        SoundManager.instance.PlayButtonClickSound();
        levelNo = value;

        print(value);
        // Calls the Android activity's "LevelVideo" method with the level as a string; this goes
        // through the Unity Android player classes and so needs an Android build.
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        { 
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            { 
                obj_Activity.Call("LevelVideo", string.Empty+value);
            }
        }

    }

    public void startWatchVideoLevel()
    {
        GameConstants.isWatchVideoLevel = true;
        GameConstants.currentLevel = levelNo;
        robotSelection.SetActive(true);
        this.gameObject.SetActive(false);
    }


    public void PurchaseSuccessful(string id)
    {
      

    }

    public void PurchaseFailed(string id)
    {
    }
    public void LockClicked()
    {
        SoundManager.instance.PlayButtonClickSound();    
    }

    public void MissionClicked(int mission)
    {
        SoundManager.instance.PlayButtonClickSound();
        // Stored so later clicks and VideoCompleted know which mission's unlock key to check.
        PlayerPrefs.SetInt("missionClicked", mission);
        if (mission == 1)
        {
            levelSelection1.SetActive(true);
        }
        else
        {
            levelSelection2.SetActive(true);
        }
    }

    public void LevelCardClicked(int levelNumber)
    {
        levelNo = levelNumber;  
        SoundManager.instance.PlayButtonClickSound(); 
        print(levelNumber);

            if (PlayerPrefs.GetInt("missionClicked",0) == 1)
            {
                // Mission 1 cards above TotalLevels always open; otherwise the saved unlock count
                // must reach the card number, so unlocked 4 opens cards 1 to 4.
                if ((PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked1, 0) >= levelNo) || (levelNumber > GameConstants.TotalLevels))
                {
                    GameConstants.isWatchVideoLevel = false;
                    GameConstants.currentLevel = levelNo;
                    GameConstants.currentRobot = 0;
                    GameConstants.PlayLevel = true;
                    UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");

                }
                else
                {

                    print(levelNumber);
                    // A locked mission 1 card still loads GamePlay, through the same callback with
                    // the card number.
                    LevelVideo_CallBack(levelNumber.ToString());
                    print(GameConstants.currentLevel);

                }
            }
            else
            {

                // Unlocked mission 2 cards go to robot selection in this scene instead of loading
                // GamePlay; locked ones do nothing.
                if ((PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked2, 0) >= levelNo) || (levelNumber > GameConstants.TotalLevels))
                {
                    GameConstants.isWatchVideoLevel = false;
                    GameConstants.currentLevel = levelNo;
                    robotSelection.SetActive(true);
                    this.gameObject.SetActive(false);

                }
            }
    }



    public void   LevelVideo_CallBack(string str)
    {

        GameConstants.isWatchVideoLevel = false;
        // int.Parse throws on text that is not a whole number, so nothing below runs then.
        GameConstants.currentLevel = int.Parse(str);
        GameConstants.currentRobot = 0;
        GameConstants.PlayLevel = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");

    }

    public void ContractsButtonUp()
    {
        SoundManager.instance.PlayButtonClickSound();
        simpleLevels.SetActive(false);
    }

    public void ContractsButtonDown()
    {

    }

    public void BackToSimpleLevelsPressed()
    {
        SoundManager.instance.PlayButtonClickSound();
        simpleLevels.SetActive(true);
    }

    public void UnlockMission2()
    {
    }

 public void   LevelVideo_CallBack2(string str)
    {
        int num = int.Parse(str);
        // Saves the same "level{n}" key that Awake reads, then hides icons at index n - 1 straight
        // away.
        PlayerPrefs.SetInt("level" + str, 1);

        lockIcons[num - 1].SetActive(false); 
        icons2[num - 1].SetActive(false);
    }

    public void UnlockClick()
    {
        UnlockPanel.SetActive(true); 
    }

    public void BuyClick()
    {
    }

    public void BuyAll_CallBack()
    {
        UnlockPanel.SetActive(false); 

        // Hides only the lockIcons array and records "BuyAll".
        for( int i = 0;i < lockIcons.Length;i++)
        {
            lockIcons[i].SetActive(false);
        }
        PlayerPrefs.SetInt("BuyAll", 1);
    }

    public void CloseBuyPanel() 
    {
        UnlockPanel.SetActive(false);
    }
}
