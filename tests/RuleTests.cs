/*
 * Game rule checks that play a scene through the shared GameTest helpers and then assert on the
 * kill counter, which panels are active and the stored PlayerPrefs values. Each fact sets up its
 * own prefs or level before acting.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void DualLevelsNeverCompleteFromKills()
	{
		Play(2, 7);
		Shoot("Enemy1", "Enemy2");
		Do("wait 2");
		// Both kills reach the counter as 2/2, yet after two seconds of waiting the completion
		// panel is still off.
		Assert.Equal("2/2", Count);
		Assert.False(Active("UI/GamePlayUI/LevelComplete"));
	}

	[Fact]
	public void WinAndFailShutEachOtherOutAndReplaysKeepProgress()
	{
		PlayerPrefs.SetInt("CLevel", 5);
		PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked2, 5);
		Play(2, 0);
		Shoot("Enemy1", "Enemy2");
		// The fail dialogue is requested after the win has had time to show, so the asserts check
		// that the win panel stays up and the fail panel stays off.
		Do("wait 1.5", "call UI/GamePlayUI ShowLevelFailDialogue", "wait 2");
		Assert.True(Active("UI/GamePlayUI/LevelComplete"));
		Assert.False(Active("UI/GamePlayUI/LevelFail"));
		// Stored progress of 5 is left as it was after this replay, no level1 flag is written, and
		// coins end at 50.
		Assert.Equal(5, PlayerPrefs.GetInt("CLevel"));
		Assert.Equal(5, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked2));
		Assert.Equal(0, PlayerPrefs.GetInt("level1"));
		Assert.Equal(50, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
	}

	[Fact]
	public void AReloadedSceneCountsEachKillOnce()
	{
		Play(2, 0);
		// Restart reloads the scene, and the objective dialogue has to be dismissed before
		// shooting. A single kill reading 1/2 shows that the kill was counted only once after the
		// reload.
		Do("call UI/GamePlayUI/LevelComplete RestartClicked", "wait 2.5", "call UI/GamePlayUI/ObjectiveDialogue OkPressed");
		Shoot("Enemy1");
		Assert.Equal("1/2", Count);
	}

	[Fact]
	public void LockedMissionOneCardsPlayThroughTheVideoCallBackPath()
	{
		Do("call LevelSelection SetActive true", "call LevelSelection/Levels MissionClicked 1", "call LevelSelection/Levels LevelCardClicked 6", "wait 0.1");
		Assert.Equal(6, GameConstants.currentLevel);
		Assert.True(Active("LevelHandler1/Level6"));
		// The video callback sent as a Do command only logs an error, but the direct C# call on
		// the component sets level4 to 1 and hides the lock on the Level3 card.
		Do("call UI/GamePlayUI/Pause/Home HomeClicked", "call LevelSelection SetActive true", "call LevelSelection/Levels LevelVideo_CallBack2 4");
		Assert.Contains("error: LevelVideo_CallBack2", output.ToString());
		Get<LevelSelectionScript>("LevelSelection/Levels").LevelVideo_CallBack2("4");
		Assert.Equal(1, PlayerPrefs.GetInt("level4"));
		Assert.False(Active("LevelSelection/Levels/LevelSelection2/Cards/Level3/Lock"));
	}
}
