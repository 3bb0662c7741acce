/*
 * Checks the menu scenes. Choosing a language stores it and switches texts and textures; the
 * options, credits and sound switches work; music carries into World Select; and the background
 * art moves, with its offset kept when returning to the menu. Each test starts its own Play and
 * drives it with click and wait commands. It checks objects by name, the statics of SoundManager,
 * LanguageDictionary and GlobalValues, and the prefs file.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Theory]
	[InlineData("en-us", "Skip")]
	[InlineData("pt-br", "Pular")]
	[InlineData("es", "Saltar")]
	public void ChoosingALanguageStoresItAndTheMenuShowsItsTextAndImages(string language, string skip)
	{
		// An Android start is expected to offer the language buttons after 1 s. Choosing one loads
		// the menu.
		var play = new Play("Android").Do("wait 1", "click Language-" + language, "wait 1");
		Assert.Contains("scene: 0.2 - Menu", play.Output);
		Assert.Equal(language, LanguageDictionary.currentLanguage);
		// The chosen language is saved as a language line in the prefs file.
		Assert.Contains("language\t" + language, File.ReadAllLines(play.prefs));
		Assert.Equal("playButton-" + language, Play.Get<Renderer>("Play-Button").material.mainTexture.name);
		play.Do("click Credits-Button", "wait 0.1");
		Assert.Equal(skip, Play.Get<TextMesh>("Credits-Close").text);
		Assert.Equal("creditsWindow-" + language, Play.Get<Renderer>("Credits-Window").material.mainTexture.name);
	}

	[Fact]
	public void MenuOptionsCreditsSwitchesAndPlay()
	{
		var play = new Play().Do("click Skip-Button", "wait 1");
		var options = Play.Get<Animation>("Options-Button");
		Assert.Equal("OptionsEnd", options.playing);
		play.Do("click Options-Button", "click Options-Button");
		Assert.Equal("OptionsIntro", options.playing);   // the second click came while the clip ran
		play.Do("wait 0.6", "click Options-Button");
		Assert.Equal("OptionsEnd", options.playing);

		play.Do("click Credits-Button");
		Assert.NotNull(Play.Find("Credits-Window"));
		play.Do("click Credits-Close");
		Assert.Null(Play.Find("Credits-Window"));

		play.Do("click FX-Switch");
		Assert.Equal(0, SoundManager.fxSoundVolume);
		Assert.NotNull(Play.Find("FX-Off"));
		play.Do("click FX-Switch");
		Assert.Equal(1, SoundManager.fxSoundVolume);
		Assert.Null(Play.Find("FX-Off"));

		var music = Play.Get<AudioSource>("menuMusicPrefab(Clone)");
		play.Do("click Music-Switch", "wait 0.1");
		// The music switch sets the menu music's volume to 0 and back to 1, and shows Music-Off
		// while the music is off.
		Assert.Equal(0, music.volume);
		Assert.NotNull(Play.Find("Music-Off"));
		play.Do("click Music-Switch", "wait 0.1");
		Assert.Equal(1, music.volume);

		play.Do("click Play-Button", "wait 1");
		Assert.Contains("scene: 0.3 - World Select", play.Output);
		// The same AudioSource is still playing in World Select, so the menu music is not
		// recreated on the scene change.
		Assert.Same(music, Play.Get<AudioSource>("menuMusicPrefab(Clone)"));
	}

	[Fact]
	public void MenuArtMovesAndTheBackgroundOffsetCarriesAcrossScenes()
	{
		var play = new Play().Do("click Skip-Button", "wait 1");
		var copy = Play.Find("Menu-Background-A").transform;
		var fire = Play.Get<Renderer>("Menu-Fire").material;
		var torch = Play.Get<Renderer>("Menu-Torch").material;
		var clouds = Play.Get<Renderer>("Menu-Clouds").material;
		float x = copy.localPosition.x;
		Texture torchTexture = torch.mainTexture;
		Vector2 fireOffset = fire.mainTextureOffset;
		play.Do("wait 0.3");   // the torch shows a new texture every 0.2 s, one of three
		Assert.True(copy.localPosition.x < x);
		Assert.NotEqual(torchTexture, torch.mainTexture);
		Assert.NotEqual(fireOffset, fire.mainTextureOffset);
		Assert.True(clouds.mainTextureOffset.x > 0);
		play.Do("wait 17");   // 0.02 a frame: the copy passes -20 and wraps behind the other
		Assert.True(copy.localPosition.x > 0);

		float sky = GlobalValues.backgroundOffset[2].x;
		Assert.True(sky > 0);
		play.Do("click Play-Button", "wait 1", "click Back-Button", "wait 1");
		// Carriage returns are removed so the newline after the scene name matches on any
		// platform. The first 20 characters of the output are left out of the search.
		Assert.Contains("scene: 0.2 - Menu\n", play.Output.Replace("\r", "").Substring(20));
		play.Do("wait 0.1");
		// A larger sky offset than before leaving shows the offset is carried across scenes
		// through GlobalValues.backgroundOffset.
		Assert.True(Play.Get<Renderer>("Menu-Sky").material.mainTextureOffset.x > sky);
	}
}
