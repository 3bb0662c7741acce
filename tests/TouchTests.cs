/*
 * Runs the game as an Android session, where the Input object carries a TouchHandlerBasic, and
 * checks that taps and drags become menu clicks, world-row scrolling and in-level kills, slashes
 * and HUD presses; on desktop that handler is absent.
 */
using UnityEngine;
using Xunit;

public class TouchTests
{
	[Fact]
	public void OnAPhoneTapsPressMenuButtonsAndTheWorldRowScrollsByTheFinger()
	{
		var play = new Play("Android", null, PlayExtensions.Returning).Do("wait 1");
		Assert.NotNull(Play.Get<TouchHandlerBasic>("Input"));
		play.Do("click Play-Button", "wait 1");
		Assert.Contains("scene: 0.3 - World Select", play.Output);
		play.Do("drag Scroll-Detector -40 0", "wait 1");   // a tenth of a unit per pixel
		Assert.Equal(-4, Play.Find("Worlds").transform.position.x, 1);
		// Dragging back by 40 pixels returns the row to 0 before the first world is tapped.
		play.Do("drag Scroll-Detector 40 0", "wait 1", "click worldPrefab(Clone):1", "wait 1");
		Assert.Contains("scene: 0.4 - Level Select1", play.Output);

		new Play("desktop").Do("click Skip-Button", "wait 1");
		Assert.Null(Play.Get<TouchHandlerBasic>("Input"));   // on desktop the mouse needs no help
	}

	[Fact]
	public void InALevelATapKillsADragCancelsItASwipeSlashesAndTheHudTakesButtons()
	{
		// The extra pref unlocks level 2, and the waits run until the single soldier asserted
		// below has appeared.
		var play = new Play("Android", null, PlayExtensions.Returning.With("world0level1\t1")).Do("wait 1",
			"click Play-Button", "wait 1", "click worldPrefab(Clone):1", "wait 1", "click Level(Clone):2", "wait 0.5", "wait 4.1");
		GameObject soldier = Assert.Single(Engine.Objects.FindAll(go => go.GetComponent<SoldierBehaviour>()));
		play.Do($"drag {soldier.name} 150 0", "wait 0.1");   // over 100 pixels: no tap
		Assert.True(soldier);
		// A plain tap on the soldier destroys it, scores 100 and leaves a shot feedback object.
		play.Click(soldier).Do("wait 0.1");
		Assert.False(soldier);
		Assert.Equal(100, GlobalValues.currentLevelScore);
		Assert.NotNull(Play.Find("feedbackShot(Clone)"));
		// A slash on the empty background still plays the generic slash clip.
		play.Do("slash Game-Background");
		Assert.Contains(Engine.Objects, go => go.GetComponent<AudioSource>()?.clip == SoundManager.clipGenericSlash);

		// A Pilot is spawned by hand from the level's enemy list at height 3; slashing its
		// parachute moves it to enemy stage 2.
		var pilot = (GameObject)Object.Instantiate(System.Array.Find(GlobalValues.levelHandler.totalEnemies, e => e.name == "Pilot"), new Vector3(0, 3, 0), Quaternion.Euler(270, 180, 0));
		play.Do("wait 0.1").Click(pilot.GetComponentInChildren<ParachuteBehaviour>().gameObject, "slash").Do("wait 0.1");
		Assert.Equal(2, pilot.GetComponent<PilotBehaviour>().enemyStage);

		// A tap on the HUD pause button works as a click and pauses the game.
		play.Do("click Pause-Button");
		Assert.True(GlobalValues.paused);
	}
}
