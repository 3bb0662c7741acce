// The host's level scenes: one builder for every level, with the world's enemy prefabs, the spawn
// markers, the three cameras, the touch handlers, the pause and finisher objects, the wall, the base
// and the bounds; the tutorial in the first level and the thunder in haunted hill levels.
using System.Linq;
using UnityEngine;

public partial class Host
{
	/// <summary>
	/// Builds one level scene; RegisterScenes registers it once for each world and level pair, so
	/// world runs 1 to 3 and level runs 1 to 4 here.
	/// </summary>
	static void Level(int world, int level)
	{
		var handler = Add<LevelHandler>(Obj("Level"), h =>
		{
			// Only scene "1-01" gets the tutorial, and the Tutorial-Ok button further down is made
			// only then.
			h.hasTutorial = world == 1 && level == 1;
			h.gradualDifficulty = level > 1;
			h.finiteLevel = true;
			h.initialSpawnCooldown = 2;
			h.minimalSpawnCooldown = 0.5f;
			// Grows by 5 with each level: level 1 gives 15 and level 4, the last, gives 30.
			h.levelDuration = 10 + 5 * level;
			h.mobLimit = 3;
			// Engine.Asset builds the enemy prefabs as assets, so they are not live, get no Awake
			// and are not found by Find or listed by Show until a copy of one is instantiated.
			h.totalEnemies = Engine.Asset(() => Enemies(world));
		});
		Clips(handler.gameObject, 2, "StartAnimation");
		handler.gameObject.AddComponent<StarterLevel>();
		Obj("Spawn-Initial-Position", null, -5, 5);
		Obj("Spawn-Final-Position", null, 5, 5);
		// With the three HUD layers (10, 12 and 13) cleared from the mask, the main camera draws
		// every other layer, Default included.
		Camera("Main Camera", 0, ~(1 << BackgroundHUD | 1 << ForegroundHUD | 1 << FinisherHUD));
		// At depth 1 and 2 these cameras come after the main camera; each draws only its own HUD
		// layer, so a gesture on a HUD object is aimed through the camera that shows that layer.
		Camera("ForegroundHUDCamera", 1, 1 << ForegroundHUD);
		Camera("FinisherHUDCamera", 2, 1 << FinisherHUD);
		Obj("Input").AddComponent<TouchHandlerGame>();
		Add<TouchHandlerGameHud>(Obj("HUD-Input"), h => h.touchTrail = Obj("Touch-Trail").AddComponent<TrailRenderer>());
		// The three texts sit at x -4, 0 and 4 on ForegroundHUD, and each uses its own name as its
		// translation key.
		foreach (var (text, x) in new[] { ("ready-text", -4), ("set-text", 0), ("fight-text", 4) })
			Translated(Obj(text, null, x, 2, 0, ForegroundHUD), text);
		// At z 5 the background lies behind everything else built here; the thunder pictures below
		// sit at z 4, in front of it.
		Add<TextureOffsetAnimator>(Art(Obj("Game-Background", null, 0, 0, 5)), t => { t.speed = 0.001f; t.backgroundIndex = 3; });
		// World 3 is the third entry of WorldNames, the haunted hill.
		if (world == 3)
		{
			Obj("Terror").AddComponent<StarterTerror>();
			Art(Obj("Game-Background-Thunder-01", null, -3, 3, 4));
			Art(Obj("Game-Background-Thunder-02", null, 3, 3, 4));
		}
		if (handler.hasTutorial)
			Add<TutorialOkButton>(Button("Tutorial-Ok", null, 0, 0, 0, -2), t => t.levelHandler = handler);

		// The shield blocks that come from shieldPrefab are 2 wide and 0.6 high (see
		// MakeResources), the same values as objectXDistance and objectYDistance here.
		Add<ShieldInstantiator>(Obj("Shield", null, -4, -2), s => { s.objectXDistance = 2; s.objectYDistance = 0.6f; s.objectZDistance = 0.1f; s.shieldPieces = 11; });
		// The base is a 16 by 1 box, 4 deep, at y -4, and its GameOverHandler is given the level
		// handler.
		Add<GameOverHandler>(Box(Obj("Player-Base", null, 0, -4), 16, 1, 4), g => g.levelHandler = handler);
		// The four bounds are 1-unit-thick boxes 30 long and 4 deep on the Bounds layer: the sides
		// at x -8.5 and 8.5, the bottom at y -7 and the top at y 12, each with its own tag.
		foreach (var (name, tag, x, y, width, height) in new[] { ("Left-Bound", "LB", -8.5f, 0f, 1f, 30f), ("Right-Bound", "RB", 8.5f, 0f, 1f, 30f),
			("Bottom-Limit", "BottomLimit", 0f, -7f, 30f, 1f), ("Top-Bound", "Bounds", 0f, 12f, 30f, 1f) })
			Box(Obj(name, null, x, y, 0, Bounds), width, height, 4).tag = tag;

		// The finisher is built last and handed to the level handler, which has no other link to
		// it.
		handler.levelFinisherHandler = PauseAndFinisher();
	}

	/// <summary>The pause button and window, and the level finisher, on the FinisherHUD layer.</summary>
	static LevelFinisherHandler PauseAndFinisher()
	{
		// Everything under this root is on FinisherHUD, so only FinisherHUDCamera draws it, and
		// Button gives each button made here the "Button" tag.
		var pause = Obj("Pause", null, 0, 0, 0, FinisherHUD);
		Clips(pause, 0.5f, "PauseMoveOut");
		Button("Pause-Button", pause, 6.5f, 4.2f, FinisherHUD).AddComponent<PauseButtonBehaviour>();
		// The window sits at z -1, in front of the pause root.
		var window = Translated(Obj("Pause-Window", pause, 0, 0, -1, FinisherHUD), "paused-window");
		var levelName = Obj("Pause-Level", window, 0, 3, 0, FinisherHUD).AddComponent<TextMesh>();
		foreach (var (name, x) in new[] { ("Continue-Button", -4f), ("Retry-Button", 0f), ("Levels-Button", 4f) })
			Button(name, window, x, 0, FinisherHUD).AddComponent<PauseButtonResume>();
		foreach (var (name, x) in new[] { ("FX-Switch", -2f), ("Music-Switch", 2f) })
		{
			var button = Button(name, window, x, -2, FinisherHUD);
			// The display is named from the switch, so "FX-Switch" gets a child "FX-Off" with
			// texture "fx-off" and "Music-Switch" gets "Music-Off".
			Add<SoundSwitch>(button, s => s.switchDisplay = Art(Obj(name.Replace("Switch", "Off"), button, 0, 0, 0, FinisherHUD)));
		}
		Add<PauseHandler>(pause, p => { p.pauseWindow = window; p.pauseCurrentLevel = levelName; });

		// Nested at local z -0.2 under the pause root, and its parts at a further -0.1, so the
		// finisher's art comes out at z -0.3.
		var finisher = Obj("Level-Finisher", pause, 0, 0, -0.2f, FinisherHUD);
		Clips(finisher, 1, "LevelFinisherDisplay");
		// Art has already added a Renderer, so for a part with a key Translated keeps that
		// Renderer and only adds the translator.
		GameObject Part(string name, float x, float y, string key = null)
		{
			var go = Art(Obj(name, finisher, x, y, -0.1f, FinisherHUD));
			return key == null ? go : Translated(go, key);
		}
		TextMesh Label(string name, float x, float y) => Obj(name, finisher, x, y, -0.1f, FinisherHUD).AddComponent<TextMesh>();
		var skip = Button("Skip-Button", finisher, 5, -4, FinisherHUD);
		var next = Button("Next-Button", finisher, 4, -2.5f, FinisherHUD);
		foreach (var (name, x) in new[] { ("Menu-Button", -4f), ("Replay-Button", 0f) })
			Button(name, finisher, x, -2.5f, FinisherHUD).AddComponent<LevelFinisherButton>();
		// Next gets the same component as Menu and Replay, but it is kept in its own variable
		// because the finisher handler needs its renderer.
		next.AddComponent<LevelFinisherButton>();
		var handler = Add<LevelFinisherHandler>(finisher, f =>
		{
			// Both flags share one spot at (-5, 3); the completed one comes first, in the same
			// order as levelTitle.
			f.comFlagGO = new[] { Part("Completed-Flag", -5, 3), Part("Failed-Flag", -5, 3) };
			f.levelTitle = new[] { Part("Level-Cleared-Text", 0, 3, "level-cleared-text"), Part("Level-Failed-Text", 0, 3, "level-failed-text") };
			f.buttonNext = next.renderer;
			f.highScoreIcon = Part("High-Score-Icon", 3, 1, "star-high-score");
			f.highScoreText = Label("High-Score-Text", 5, 1);
			f.highScoreTextDropshadow = Label("High-Score-Shadow", 5, 1);
			// k = 1, 2 and 3 puts the stars at x -2, 0 and 2.
			f.stars = Enumerable.Range(1, 3).Select(k => Part("Star-" + k, 2 * k - 4, 1.5f).renderer).ToArray();
			f.levelText = Label("Level-Text", 0, 4);
			Part("Score-Background", 0, 0, "score-background");
			f.scoreText = Label("Score-Text", 0, 0);
			f.scoreTextDropshadow = Label("Score-Shadow", 0, 0);
			// These two are loose textures that belong to no object in the scene.
			f.levelLostNext = Tex("next-button-lost");
			f.enabledStar = Tex("star-enabled");
			f.buttonSkip = skip;
		});
		// The skip button can be wired only here, after Add has returned the finisher handler it
		// points at.
		Add<LevelFinisherSkip>(skip, s => s.levelHandler = handler);
		return handler;
	}

	/// <summary>The world's enemy prefabs, with their weapons, parachutes and clips.</summary>
	static GameObject[] Enemies(int world)
	{
		// A body is a 1 by 1 box with art and a Rigidbody held in its z plane; drag is 3 unless
		// the caller passes another value, and the parachute enemies pass 5.
		GameObject Body(string name, int layer, float drag = 3)
		{
			var go = Box(Art(Obj(name, null, 0, 0, 0, layer)), 1, 1);
			Add<Rigidbody>(go, r => { r.drag = drag; r.constraints = RigidbodyConstraints.FreezePositionZ; });
			return go;
		}
		// Children are placed by their offset on screen once LevelHandler has turned the enemy.
		GameObject Part(string name, GameObject enemy, float x, float y, int layer = 0)
		{
			var go = Art(Obj(name, enemy, 0, 0, 0, layer));
			// The rotation is undone at build time, so after the spawn turn the part shows at (x,
			// y): the weapons at 0.5 to the side and the parachutes 1.2 above.
			go.transform.localPosition = Quaternion.Inverse(SpawnRotation) * new Vector3(x, y, 0);
			return go;
		}
		GameObject Broken(GameObject enemy)
		{
			var go = Part("Parachute-Broken", enemy, 0, 1.2f);
			// Tints the broken parachute a half-transparent grey.
			go.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			go.AddComponent<ParachuteBrokenBehaviour>();
			return go;
		}
		// Every enemy sound here is half a second long.
		AudioClip Clip(string name) => new AudioClip(name, 0.5f);

		// World 1 returns four prefabs, in the order soldier, pilot, marshal, flag; the marshal
		// starts at stage 3 where the soldier starts at 2.
		if (world == 1)
		{
			var soldier = Body("Soldier", Enemy);
			Add<SoldierBehaviour>(soldier, s => { s.enemyStage = 2; s.grenade = Part("Grenade", soldier, 0.5f, 0); s.clipExplosion = Clip("Sound-Grenade"); });
			var marshal = Body("Marshal", EnemyMix);
			Add<SoldierBehaviour>(marshal, s => { s.enemyStage = 3; s.grenade = Part("Grenade", marshal, 0.5f, 0); s.clipExplosion = Clip("Sound-Grenade"); });
			var pilot = Body("Pilot", EnemyMixRadial, 5);
			// The parachute is the slashable part: it sits on the Slashable layer with its own 2
			// by 1 box, while the pilot itself stays on EnemyMixRadial.
			var chute = Box(Part("Parachute", pilot, 0, 1.2f, Slashable), 2, 1);
			var pilotBehaviour = Add<PilotBehaviour>(pilot, p =>
			{
				p.enemyParachuteStage = 2;
				p.grenade = Part("Grenade", pilot, 0.5f, 0);
				p.clipExplosion = Clip("Sound-Grenade");
				p.parachuteBroken = Broken(pilot);
			});
			// The parachute is wired after the pilot's behaviour exists, because it needs the
			// instance that Add returns.
			Add<ParachuteBehaviour>(chute, c => c.behaviour = pilotBehaviour);
			var flag = Body("Flag", Slashable);
			// The flag's slash collider is a child that starts disabled.
			Obj("SlashCollider", flag).AddComponent<BoxCollider>().enabled = false;
			flag.AddComponent<FlagBehaviour>();
			return new[] { soldier, pilot, marshal, flag };
		}
		if (world == 2)
		{
			var roman = Body("Roman", Enemy);
			Add<RomanBehaviour>(roman, r => { r.enemyStage = 2; r.spear = Part("Spear", roman, 0.5f, 0); r.clipSpear = Clip("Sound-Spear"); });
			var viking = Body("Viking", EnemyMixRadial, 5);
			var chute = Box(Part("Bear-Parachute", viking, 0, 1.2f, Slashable), 2, 1);
			var vikingBehaviour = Add<VikingBehaviour>(viking, v =>
			{
				v.enemyParachuteStage = 2;
				v.axe = Part("Axe", viking, 0.5f, 0);
				v.clipAxeHit = Clip("Sound-Axe");
				v.parachuteBroken = Broken(viking);
			});
			Add<BearParachuteBehaviour>(chute, c => c.behaviour = vikingBehaviour);
			var thor = Body("Thor", EnemyMix);
			// Thor carries two hammers, one on each side at -0.5 and 0.5.
			Add<ThorBehaviour>(thor, t => { t.enemyStage = 3; t.hammer = new[] { Part("Hammer", thor, -0.5f, 0), Part("Hammer", thor, 0.5f, 0) }; t.clipThunder = Clip("Sound-Thunder"); });
			return new[] { roman, viking, thor };
		}
		// Any world other than 1 or 2 ends up here. The bat is not a Body, so its Rigidbody keeps
		// the default drag and z is not frozen; it is not among the returned enemies and is only
		// reached through the vampire's morcegoPrefab.
		var bat = Box(Art(Obj("Bat")), 0.5f, 0.5f);
		bat.AddComponent<Rigidbody>();
		// smallDustExplosionPrefab is one of the effect prefabs that RegisterResources makes
		// loadable by name.
		Add<BatBehaviour>(bat, b => { b.smokePrefab = (GameObject)Resources.Load("smallDustExplosionPrefab"); b.audioDeath = new[] { Clip("Sound-Bat") }; });
		var vampire = Body("Vampire", Enemy);
		Add<VampireBehaviour>(vampire, v => { v.enemyStage = 2; v.morcegoPrefab = bat; v.quantityMorcegos = 3; v.clipMorcegosSpawn = Clip("Sound-Bats"); });
		var zombie = Body("Zombie", Slashable);
		zombie.GetComponent<BoxCollider>().size = new Vector3(2, 1.5f, 1);   // wide enough to slash across
		Add<ZombieBehaviour>(zombie, z => { z.clipEating = Clip("Sound-Eating"); z.biteCooldown = 1; z.damage = 10; z.life = 3; });
		// Worlds 3 and up return only two prefabs.
		return new[] { vampire, zombie };
	}
}
