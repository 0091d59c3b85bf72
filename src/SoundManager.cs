using UnityEngine;

/// <summary>
/// Plays the game's sounds. Each sound has its own AudioSource, reached through the static
/// instance set in Awake.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public AudioSource selectionScreenMusic;
	public AudioSource gameplaySound;
	public AudioSource buttonClickSound;
	public AudioSource warningBeepSound;
	public AudioSource sparkSound;
	public AudioSource robotOffSound;
	public AudioSource robotDeathSound;
	public AudioSource levelCompleteSound;
	public AudioSource levelFailSound;
	public AudioSource coinSound;
	public AudioSource stampSound;
	public AudioSource rocketFiredSound;

	// Cleared by GpUiManager when the rocket button comes back, so the next first fire plays the
	// rocket sound again.
	public bool playRocketSoundOnce;
	public bool levelCompleted;
	public bool playerDied;

	void Awake()
	{
		instance = this;
	}

	void SetPlaying(AudioSource source, bool play)
	{
		if (play)
		{
			source.Play();
		}
		else
		{
			source.Stop();
		}
	}

	public void SetSelectionScreenMusic(bool play)
	{
		SetPlaying(selectionScreenMusic, play);
	}

	public void SetGp(bool play)
	{
		SetPlaying(gameplaySound, play);
	}

	public void PlayButtonClickSound()
	{
		buttonClickSound.Play();
	}

	public void PlayWarningBeepSound(bool play)
	{
		SetPlaying(warningBeepSound, play);
	}

	public void PlaySparkSound(bool play)
	{
		SetPlaying(sparkSound, play);
	}

	public void PlayRobotOffSound(bool play)
	{
		SetPlaying(robotOffSound, play);
	}

	public void PlayRobotDeathSound()
	{
		robotDeathSound.Play();
	}

	public void PlayLevelCompleteSound()
	{
		levelCompleteSound.Play();
	}

	public void PlayLevelFailSound()
	{
		levelFailSound.Play();
	}

	public void PlaycoinSound()
	{
		coinSound.Play();
	}

	public void PlayStampSound()
	{
		stampSound.Play();
	}

	/// <summary>
	/// With true the rocket sound plays only once until playRocketSoundOnce is cleared again.
	/// False stops it.
	/// </summary>
	public void SetRocketFiredSound(bool play)
	{
		if (play)
		{
			if (!playRocketSoundOnce)
			{
				rocketFiredSound.Play();
				playRocketSoundOnce = true;
			}
		}
		else
		{
			rocketFiredSound.Stop();
		}
	}
}
