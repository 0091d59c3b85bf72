/*
 * Handles the end-of-level buttons: each restores normal time scale, plays the click sound,
 * updates the shared GameConstants flags and raises a static next or restart event for listeners.
 * VideoCompleted saves an unlocked level for whichever mission is selected, then continues exactly
 * as the Next button.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class LevelEndHandler : MonoBehaviour {

    public delegate void NextButtonPressed();
    public delegate void RestartButtonPressed();

    public static event NextButtonPressed OnNextPressed;
    public static event RestartButtonPressed OnRestartPressed;
  
    void OnEnable()
    {

    }

    public void NextClicked()
    {
        GameConstants.TakeToSs = true;
        GameConstants.PlayLevel = true;
        SoundManager.instance.PlayButtonClickSound();

        Time.timeScale = 1;
        // Stays on the last level: with TotalLevels 10, level 10 remains 10 while level 3 becomes
        // 4.
        if (GameConstants.currentLevel != GameConstants.TotalLevels)
        {
            GameConstants.currentLevel++;
        }

        // A level reached by watching a video overrides the flags just set, clearing the play
        // flags and raising takeToMm instead.
        if (GameConstants.isWatchVideoLevel)
        {
            GameConstants.isWatchVideoLevel = false;
            GameConstants.takeToMm = true;
            GameConstants.PlayLevel = false;
            GameConstants.TakeToSs = false;

        }
           

        if (OnNextPressed != null)
        {
            OnNextPressed();
        }
    }

    /// <summary>
    /// Raises the same restart event as RestartClicked but leaves PlayLevel unchanged.
    /// </summary>
    public void HomeClicked()
    {
        Time.timeScale = 1;
        SoundManager.instance.PlayButtonClickSound();

        if (OnRestartPressed != null)
        {
            OnRestartPressed();
        }
    }

    public void RestartClicked()
    {
        GameConstants.PlayLevel = true;
        Time.timeScale = 1;
        SoundManager.instance.PlayButtonClickSound();

        if (OnRestartPressed != null)
        {
            OnRestartPressed();
        }
    }

    public void WatchVideoClicked()
    {
        Time.timeScale = 1;
        SoundManager.instance.PlayButtonClickSound();
        GameConstants.unlockNextLevel = true;
    }

    public void VideoCompleted()
    {
        GameConstants.unlockNextLevel = false;
        // The saved "missionClicked" value picks which mission's unlock key is updated.
        if (PlayerPrefs.GetInt("missionClicked",0) == 1)
        {
            // Unlocks only when the saved value equals the current level and is below the total:
            // saved 3, current 3, total 10 stores 4; saved 5, current 3 changes nothing.
            if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked1, 0) == GameConstants.currentLevel)
            {
                if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked1, 0) < GameConstants.TotalLevels)
                {
                    PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked1, GameConstants.currentLevel + 1);
                }

            }
        }
        else
        {
            if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked2, 0) == GameConstants.currentLevel)
            {
                if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked2, 0) < GameConstants.TotalLevels)
                {
                    PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked2, GameConstants.currentLevel + 1);
                }

            }
        }
       
        NextClicked();
    }
}
