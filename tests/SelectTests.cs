/*
 * Drives the world-select and level-select scenes through scripted clicks, drags and waits on a
 * Play session, then checks textures, colliders, scroll positions and the scene names logged in
 * play.Output. Each test starts from WorldSelect, which skips the intro and presses Play so the
 * world row is on screen. The optional prefs seed saved progress such as unlocked worlds, levels
 * and high scores. Every check follows the Do call whose waits let the state change.
 */
using UnityEngine;
using Xunit;

public class SelectTests
{
	/// <summary>
	/// Prefs are key, tab, value strings; with none given the session starts from empty saved data.
	/// </summary>
	static Play WorldSelect(params string[] prefs) => new Play("desktop", null, prefs).Do("click Skip-Button", "wait 1", "click Play-Button", "wait 1");

	[Fact]
	public void WorldSelectListsTheWorldsAndAnUnlockedOneOpensItsLevels()
	{
		var play = WorldSelect();
		// On empty data the first world shows its unlocked texture and the second a locked one,
		// while the third has only a locked icon and no collider, so it cannot be clicked at all.
		Assert.Equal("warZoneUnlocked-pt-br", Play.Get<Renderer>("worldPrefab(Clone):1").material.mainTexture.name);
		Assert.Equal("vikingIslandLocked-pt-br", Play.Get<Renderer>("worldPrefab(Clone):2").material.mainTexture.name);
		Assert.Equal("haunted-hill-locked-icon", Play.Get<Renderer>("World-Icon:3").material.mainTexture.name);
		Assert.Null(Play.Get<Collider>("worldPrefab(Clone):3"));
		// Clicking the locked second world must not load level select; the unlocked first one
		// does, with its world number appended to the scene name.
		play.Do("click worldPrefab(Clone):2", "wait 1");
		Assert.DoesNotContain("Level Select", play.Output);
		play.Do("click worldPrefab(Clone):1", "wait 1");
		Assert.Contains("scene: 0.4 - Level Select1", play.Output);
	}

	[Fact]
	public void DraggingScrollsTheRowWithinItsLimits()
	{
		var play = WorldSelect();
		var worlds = Play.Find("Worlds").transform;
		play.Do("drag Scroll-Detector -200 0", "wait 1");   // a tenth per pixel, doubled, times 0.1 sensitivity
		Assert.Equal(-4, worlds.position.x, 1);
		// Overshooting clamps in both directions: -1000 pixels would be -20 units at the rate
		// above but stops at -8, and +2000 stops back at 0.
		play.Do("drag Scroll-Detector -1000 0", "wait 1");
		Assert.Equal(-8, worlds.position.x, 1);              // two worlds beyond the one visible
		play.Do("drag Scroll-Detector 2000 0", "wait 1");
		Assert.Equal(0, worlds.position.x, 1);
		play.Do("drag worldPrefab(Clone):1 -200 0", "wait 1");
		Assert.DoesNotContain("Level Select", play.Output);   // a drag is no click
	}

	[Fact]
	public void PageButtonsStepOneWorldAndHideAtTheEnds()
	{
		// These saved values make the third world clickable, as the collider check and the final
		// click on it confirm.
		var play = WorldSelect("firstPlayEver20121019\t1", "world1\t1", "world2\t1");
		var scroll = Play.Get<ScrollableObject>("Scroll-Detector");
		Assert.False(Play.Get<Renderer>("Prev-Page").enabled);
		Assert.True(Play.Get<Collider>("worldPrefab(Clone):3").enabled);
		// Each Next-Page click moves the scroll target 4 units left, one world, and Prev-Page
		// becomes visible once the target has left 0.
		play.Do("click Next-Page", "wait 0.1");
		Assert.Equal(-4, scroll.targetPosition.x, 3);
		Assert.True(Play.Get<Renderer>("Prev-Page").enabled);
		play.Do("click Next-Page", "wait 0.1");
		Assert.Equal(-8, scroll.targetPosition.x, 3);
		// At -8, the last world, Next-Page loses its collider; two Prev-Page clicks bring the
		// target back to 0, where Prev-Page is disabled in turn.
		Assert.False(Play.Get<Collider>("Next-Page").enabled);
		play.Do("click Prev-Page", "click Prev-Page", "wait 0.1");
		Assert.Equal(0, scroll.targetPosition.x, 3);
		Assert.False(Play.Get<Collider>("Prev-Page").enabled);
		// After a 2 s wait the third world opens its own level select, whose scene name ends in 3.
		play.Do("wait 2", "click worldPrefab(Clone):3", "wait 1");
		Assert.Contains("scene: 0.4 - Level Select3", play.Output);
	}

	[Fact]
	public void LevelSelectLaysOutTheLevelsWithTheirNumbersAndStars()
	{
		// Level 1 scored exactly its first requirement, level 2 one point above its second.
		var play = WorldSelect("firstPlayEver20121019\t1", "world0level1\t1", "world0level0highScore\t100", "world0level1highScore\t501")
			.Do("click worldPrefab(Clone):1", "wait 1");
		// Levels sit in rows of three: columns 3 units apart, so the third is 6 right of the
		// first, and the fourth starts a new row 3 units lower.
		Vector3 first = Play.Find("Level(Clone):1").transform.position, third = Play.Find("Level(Clone):3").transform.position;
		Vector3 fourth = Play.Find("Level(Clone):4").transform.position;
		Assert.Equal(first.y, third.y);
		Assert.Equal(first.x + 6, third.x, 3);
		Assert.Equal(first.x, fourth.x, 3);
		Assert.Equal(first.y - 3, fourth.y, 3);
		Assert.Equal("2", Play.Get<TextMesh>("Level-Number:2").text);
		// A score of 100, exactly the first requirement, earns no star, while 501 is above the
		// second requirement of 500 and earns two, so a star needs a score strictly above its
		// requirement.
		Assert.All(Play.Get<LevelItemBehaviour>("Level(Clone):1").levelStars, star => Assert.False(star.active));
		Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(Play.Get<LevelItemBehaviour>("Level(Clone):2").levelStars, star => star.active));
		// Level 3 is not unlocked by these prefs, so it gets no collider.
		Assert.Null(Play.Get<Collider>("Level(Clone):3"));
		Assert.Equal(2, Engine.Objects.FindAll(go => go.name == "Level-Info").Count);
	}

	[Fact]
	public void ALevelOpensTheCutsceneTheFirstTimeAndItselfAfterwards()
	{
		// On empty data the first level goes to the cutscene and clears
		// GlobalValues.firstTimeIntro; skipping the cutscene then lands in level 1-01.
		var play = WorldSelect().Do("click worldPrefab(Clone):1", "wait 1", "click Level(Clone):1", "wait 1");
		Assert.Contains("scene: 0.5 - Cutscene", play.Output);
		Assert.False(GlobalValues.firstTimeIntro);
		play.Do("click Skip-Button", "wait 1");
		Assert.Contains("scene: 1-01", play.Output);

		// With PlayExtensions.Returning as prefs the same click skips the cutscene and loads 1-01
		// directly.
		play = WorldSelect(PlayExtensions.Returning).Do("click worldPrefab(Clone):1", "wait 1", "click Level(Clone):1", "wait 1");
		Assert.DoesNotContain("Cutscene", play.Output);
		Assert.Contains("scene: 1-01", play.Output);
	}
}
