/*
 * On Awake, picks one of three screens from the static flags in GameConstants: level selection,
 * gameplay, or main menu. TakeToSs is checked first, then PlayLevel unless takeToMm is set, and
 * anything else falls through to the main menu. Each branch clears the flags it acted on, so a
 * later scene load returns to the main menu unless a flag is set again. SetGame reads the
 * PlayerPrefs key missionClicked to choose between two environment and level-handler pairs. It
 * also uses currentLevel to choose which child of character and which controls to enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class GameManager : MonoBehaviour {
    public GameObject mainMenu;
	public GameObject[] ssDetails;
    public GameObject levelHandler;
    public GameObject levelHandler2;
    public GameObject gpManager;
    public GameObject gpUiManager;
    public GameObject Environment;
    public GameObject Environment2;
    public Transform _envTransform;
    public GameObject character;
    public GameObject npcManager;
    public GameObject mainCam;
    public GameObject robotControls;
    public GameObject jetControls;
    public GameObject convertToJetButton;
    public GameObject onlyEnviroment;
    public GameObject lockMission2;
    public Material skyBox_mission1;
    public Material skyBox_mission2;
    public GpUiManager criminalCount;
    public GameObject dailyAwardDialogue;
    private bool bannerNotVisible;

    public Transform _consoliAds;

    private void Awake()
    {
        if (GameConstants.TakeToSs)
        {
            SetLevelSelection();
        }
        else if (GameConstants.PlayLevel && !GameConstants.takeToMm)
        {
            SetGame();
        }
        else
        {
            SetMm();
        }

        // Runs after whichever branch was taken, so this object is active on every screen.
        _consoliAds.gameObject.SetActive(true);
    }

    private void OnEnable()
    {
    }
    
    private void OnDisable()
    {
    }

    /// <summary>
    /// Clears all three navigation flags, starts the selection music and activates every entry in
    /// ssDetails.
    /// </summary>
    private void SetLevelSelection()
    {
        GameConstants.PlayLevel = false;
		SoundManager.instance.SetSelectionScreenMusic(true);
        GameConstants.TakeToSs = false;
        GameConstants.takeToMm = false;
		for(int i = 0; i < ssDetails.Length; i++)
		{
			ssDetails[i].SetActive(true);
		}
    }

    private void SetGame()
    {
        HideBanner();
        GameConstants.PlayLevel = false;

        // The default of 0 means a player who never stored the key gets Environment2,
        // levelHandler2 and skyBox_mission2. Only this second branch assigns a skybox; with value
        // 1 RenderSettings keeps its current one.
        if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
        {
            Environment.SetActive(true);
            levelHandler.SetActive(true);

            Environment2.SetActive(false);
            levelHandler2.SetActive(false);
        }
        else
        {
            Environment.SetActive(false);
            levelHandler.SetActive(false);

            Environment2.SetActive(true);
            levelHandler2.SetActive(true);
            RenderSettings.skybox = skyBox_mission2;
        }

        // Value 1 skips the level checks entirely. Otherwise levels 1, 4, 6 and 9 use child 0 of
        // character and the criminal count, and hide onlyEnviroment, with no npcManager or
        // cutscene controls. For example, with missionClicked 0, currentLevel 5 falls to the last
        // branch, which uses child 4 and robot controls.
        if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
        {
            mainCam.SetActive(true);
            npcManager.SetActive(true);
            gpUiManager.SetActive(true);
            gpManager.SetActive(true);
            character.transform.GetChild(4).gameObject.SetActive(true);
            // Even with a delay of 0, the controls are enabled only when the coroutine resumes,
            // not in this call.
            StartCoroutine(CutsceneControls(0f));
        }
        else if (GameConstants.currentLevel == 1 || GameConstants.currentLevel == 4 || GameConstants.currentLevel == 6 || GameConstants.currentLevel == 9)
        {
            mainCam.SetActive(true);
            gpUiManager.SetActive(true);
            gpManager.SetActive(true);
            character.transform.GetChild(0).gameObject.SetActive(true);
            criminalCount.EnableCriminalCount(true);
            onlyEnviroment.SetActive(false);
        }
        else
        {
            mainCam.SetActive(true);
            npcManager.SetActive(true);
            gpUiManager.SetActive(true);
            gpManager.SetActive(true);
            character.transform.GetChild(4).gameObject.SetActive(true);
            StartCoroutine(CutsceneControls(0f));
            onlyEnviroment.SetActive(true);
        }
    }

    /// <summary>
    /// The first main-menu visit only sets gameJustStarted. Every later visit calls
    /// ShowBackToHomeAd first.
    /// </summary>
    private void SetMm()
    {
        if (GameConstants.gameJustStarted)
        {
            ShowBackToHomeAd();
        }
        else
        {
            GameConstants.gameJustStarted = true;
        }
        GameConstants.takeToMm = false;
        mainMenu.SetActive(true);
    }

    void HideBanner()
    {
        bannerNotVisible = true;
    }

    void ShowBackToHomeAd()
    {
    }

    /// <summary>
    /// After the given delay, shows the robot controls and the jet-conversion button and hides the
    /// jet controls.
    /// </summary>
    private IEnumerator CutsceneControls(float time)
    {
        yield return new WaitForSeconds(time);
        convertToJetButton.SetActive(true);
        robotControls.SetActive(true);
        jetControls.SetActive(false);
    }
}
