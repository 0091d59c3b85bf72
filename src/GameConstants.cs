/*
 * Static fields that carry navigation flags, level progress and timing state between scenes.
 * GameManager reads TakeToSs, PlayLevel, takeToMm, currentLevel and gameJustStarted to pick its
 * startup screen.
 */
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine;
public class GameConstants
{
    public static int currentLevel;
    /// <summary>
    /// Awake checks TakeToSs before PlayLevel, so TakeToSs wins when both are set.
    /// </summary>
    public static bool PlayLevel, TakeToSs;
    public static bool isWatchVideoLevel;
    public static bool takeToMm = false;
    public static bool gameJustStarted = false;
    public static bool levelComplete;
    public static bool levelFailed;
    public static int currentRobot;
    public static bool addCoins;
    public static int reasonOfFailure;
    public static int TotalLevels = 16;
    public static bool splash = true;
    public static bool isShowingWarning = false;

    public static long gameStartTime;
    public static TimeSpan difference;
    public static bool adjustTimer;

    public static bool unlockNextLevel = false;
    public static int levelFailCount = 0;

    public static bool isIdleAnim = true;
}
