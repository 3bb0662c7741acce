/*
 * Checks pausing in level 1-2: the pause button, Escape and suspend pause the game, and Continue
 * resumes it. It checks time scale and volumes, that sound switches work while paused, and that
 * Retry and Levels leave the level.
 */
using UnityEngine;
using Xunit;

public class PauseTests
{
	static Play Level() => PlayExtensions.AtLevel(1, 2);

	[Fact]
	public void ThePauseButtonEscapeAndSuspendPauseAndContinueRestores()
	{
		var play = Level().Do("click Pause-Button");
		Assert.True(GlobalValues.paused);
		Assert.NotNull(Play.Find("Pause-Window"));
		Assert.Equal("1 - 2", Play.Get<TextMesh>("Pause-Level").text);
		Assert.Null(Play.Find("FX-Off"));   // the sound is on
		Assert.Equal(0, Time.timeScale);
		// While paused, both volumes sit at a tiny value between 1e-10 and 1e-8 rather than 0, and
		// FX-Off stays hidden.
		Assert.InRange(SoundManager.musicSoundVolume, 1e-10f, 1e-8f);
		Assert.InRange(SoundManager.fxSoundVolume, 1e-10f, 1e-8f);
		play.Do("wait 3");
		Assert.Equal(0, GlobalValues.spawnedMobs);   // time stands still
		play.Do("click Continue-Button");
		Assert.False(GlobalValues.paused);
		Assert.Null(Play.Find("Pause-Window"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, SoundManager.musicSoundVolume);
		Assert.Equal(1, SoundManager.fxSoundVolume);

		play.Do("key escape");
		Assert.True(GlobalValues.paused);
		play.Do("key escape");
		Assert.False(GlobalValues.paused);
		play.Do("suspend");
		Assert.True(GlobalValues.paused);
		play.Do("suspend");
		Assert.True(GlobalValues.paused);   // suspending only pauses
	}

	[Fact]
	public void TheSwitchesWorkWhilePausedAndAVolumeThatWasOffStaysOff()
	{
		var play = Level().Do("click Pause-Button", "click Music-Switch");
		Assert.Equal(0, SoundManager.musicSoundVolume);
		Assert.NotNull(Play.Find("Music-Off"));
		play.Do("click FX-Switch", "click FX-Switch");
		Assert.Null(Play.Find("FX-Off"));
		play.Do("click Continue-Button");
		// Music switched off while paused stays off after Continue. FX, switched off and on again,
		// is back at 1.
		Assert.Equal(0, SoundManager.musicSoundVolume);
		Assert.Equal(1, SoundManager.fxSoundVolume);
	}

	[Fact]
	public void RetryReloadsTheLevelAndLevelsGoesToTheLevelSelect()
	{
		var play = Level().Do("click Pause-Button", "click Retry-Button", "wait 1");
		// Splitting on the scene line gives one piece more than there are matches, so 2 means
		// level 1-02 was loaded again by Retry.
		Assert.Equal(2, play.Output.Split("scene: 1-02").Length - 1);
		Assert.False(GlobalValues.paused);
		Assert.Equal(1, Time.timeScale);
		play.Do("click Pause-Button", "click Levels-Button", "wait 1");
		Assert.Contains("scene: 0.4 - Level Select1", play.Output);
	}
}
