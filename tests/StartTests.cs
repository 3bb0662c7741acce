/*
 * Checks both start-up paths: a default session boots into the intro with three worlds, pt-br text
 * and menu music, while an Android session plays the intro movie and asks for a language. The
 * second phone session reuses the first one's prefs, which proves the choice is saved and the
 * picker is not shown again.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void DesktopStartLoadsTheDataAndMusicAndTheSkipButtonLeadsToTheMenu()
	{
		var play = new Play().Do("wait 0.1");
		Assert.StartsWith("scene: 0.1 - Intro", play.Output);
		Assert.Equal(3, GlobalValues.worldList.Length);
		Assert.Equal("pt-br", LanguageDictionary.currentLanguage);
		Assert.Equal("Pular", Play.Get<TextMesh>("Skip-Button").text);
		Assert.True(Play.Get<AudioSource>("menuMusicPrefab(Clone)").isPlaying);
		play.Do("click Skip-Button", "wait 1");
		Assert.Contains("scene: 0.2 - Menu", play.Output);
		Assert.NotNull(Play.Find("Play-Button"));
	}

	[Fact]
	public void PhoneStartPlaysTheMovieAndAsksForALanguageOnlyUntilOneIsChosen()
	{
		var first = new Play("Android").Do("wait 1");
		Assert.Contains("movie: IntroMP4.mp4", first.Output);
		// Carriage returns are stripped so EndsWith holds with either line ending.
		Assert.EndsWith("scene: 0.1.5 - Language\n", first.Output.Replace("\r", ""));
		Assert.NotNull(Play.Find("TimerHandler(Clone)"));
		first.Do("click Language-es", "wait 1");
		Assert.Contains("scene: 0.2 - Menu", first.Output);

		var again = new Play("Android", first.prefs).Do("wait 1");
		Assert.DoesNotContain("Language", again.Output);
		Assert.Contains("scene: 0.2 - Menu", again.Output);
		Assert.Equal("es", LanguageDictionary.currentLanguage);
	}
}
