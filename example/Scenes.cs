// The host's part of the game: the layer table, the resources loaded by name, and the scenes in build
// order, built in code with blank placeholder art. Each scene holds its Starter script and what its
// scripts look up or are wired to.
using System;
using System.Linq;
using UnityEngine;

public partial class Host
{
	/// <summary>
	/// Layers 8 to 17 are the names RegisterLayers enters. Levels is not a layer: it is the number
	/// of levels in each world and shapes both the scene list and the world list.
	/// </summary>
	public const int Blocks = 8, Enemy = 9, BackgroundHUD = 10, Bounds = 11, ForegroundHUD = 12, FinisherHUD = 13,
		Slashable = 14, EnemyMix = 15, ScrollDetector = 16, EnemyMixRadial = 17, Levels = 4;
	/// <summary>
	/// Both Menu's play button and LevelSelect's back button load the scene by this name.
	/// </summary>
	public const string WorldSelect = "0.3 - World Select";
	/// <summary>
	/// The length of this array sets how many level select scenes and level scenes are registered,
	/// and the index of each name gives its world number minus one.
	/// </summary>
	public static readonly string[] WorldNames = { "war-zone", "viking-island", "haunted-hill" };
	/// <summary>
	/// The sound clips are made once in MakeResources: those with "Loop" in the name last 1 second
	/// and the rest 0.5.
	/// </summary>
	static readonly string[] Sounds = { "Sound-Generic-Click", "Sound-Level-Finish-Victory", "Sound-Level-Finish-Loss",
		"Sound-Level-Finish-Score-Loop", "Sound-Level-Finish-End", "Sound-Level-Finish-Star-Fill", "Sound-Generic-Landing",
		"Sound-Generic-Taking-Damage", "Sound-Generic-Tap", "Sound-Generic-Slash" };
	/// <summary>LevelHandler spawns enemies turned this way.</summary>
	static readonly Quaternion SpawnRotation = Quaternion.Euler(270, 180, 0);

	/// <summary>
	/// Entries 0 and 2 are already filled by Engine.Reset, and each call here fills one more of the
	/// 32 slots.
	/// </summary>
	static void RegisterLayers()
	{
		foreach (var (layer, name) in new[] { (Blocks, "Blocks"), (Enemy, "Enemy"), (BackgroundHUD, "BackgroundHUD"), (Bounds, "Bounds"),
			(ForegroundHUD, "ForegroundHUD"), (FinisherHUD, "FinisherHUD"), (Slashable, "Slashable"), (EnemyMix, "EnemyMix"),
			(ScrollDetector, "ScrollDetector"), (EnemyMixRadial, "EnemyMixRadial") })
			Engine.RegisterLayer(layer, name);
	}

	// ---- building blocks ----

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, int layer = 0)
	{
		// A null parent leaves the object at the root, and x, y and z are then local to the
		// parent.
		var go = new GameObject(name) { layer = layer };
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}
	/// <summary>
	/// Every texture is a blank 64 by 64 image that only carries a name, and that name is what Show
	/// prints.
	/// </summary>
	static Texture2D Tex(string name) => new Texture2D(64, 64) { name = name };
	static GameObject Art(GameObject go, string texture = null)
	{
		// With no texture name given, the lowercased object name is used, so "Menu-Sky" gets
		// "menu-sky".
		go.AddComponent<Renderer>().material.mainTexture = Tex(texture ?? go.name.ToLower());
		return go;
	}
	static GameObject Box(GameObject go, float width = 2, float height = 1, float depth = 1)
	{
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, depth);
		return go;
	}
	/// <summary>
	/// Outside a scene build, Engine.AddComponent already runs Awake and OnEnable before set runs,
	/// so Awake sees default fields. During a scene build Awake waits until the whole scene has
	/// been made, so it sees the values set here.
	/// </summary>
	static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}
	static GameObject Translated(GameObject go, string key)
	{
		// Reuses a Renderer that Art has already added rather than adding a second one.
		if (go.renderer == null) go.AddComponent<Renderer>();
		Add<LanguageImageTranslator>(go, t => t.keyString = key);
		return go;
	}
	static GameObject SkipText(GameObject go)
	{
		go.AddComponent<TextMesh>();
		Add<LanguageStringTranslator>(go, t => t.keyString = "skip-text");
		return go;
	}
	/// <summary>
	/// Every clip given in one call has the same length.
	/// </summary>
	static Animation Clips(GameObject go, float length, params string[] names)
	{
		var animation = go.AddComponent<Animation>();
		foreach (string name in names) animation.AddClip(new AnimationClip(name, length), name);
		return animation;
	}
	/// <summary>
	/// Cameras sit at z -10, and the default mask of -1 shows every layer.
	/// </summary>
	static void Camera(string name, float depth = 0, int mask = -1) =>
		Add<Camera>(Obj(name, null, 0, 0, -10), c => { c.depth = depth; c.cullingMask = mask; });
	/// <summary>
	/// Buttons default to z -1, in front of art at z 0; only those on FinisherHUD get the "Button"
	/// tag.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y, int layer = 0, float z = -1)
	{
		var go = Box(Art(Obj(name, parent, x, y, z, layer)));
		if (layer == FinisherHUD) go.tag = "Button";
		return go;
	}
	/// <summary>The resources, made once per process as assets are: the game's statics keep them.</summary>
	static System.Collections.Generic.Dictionary<string, UnityEngine.Object> resources;
	static GameObject Resource(string name, GameObject go)
	{
		// A name that comes again replaces the earlier entry.
		resources[name] = go;
		return go;
	}

	// ---- resources ----

	static void RegisterResources()
	{
		// The first Host builds the resources; every Host, the first included, then registers all
		// of them with the engine.
		if (resources == null) MakeResources();
		foreach (var resource in resources) Engine.RegisterResource(resource.Key, resource.Value);
	}

	static void MakeResources()
	{
		resources = new System.Collections.Generic.Dictionary<string, UnityEngine.Object>();
		foreach (string sound in Sounds) resources[sound] = new AudioClip(sound, sound.Contains("Loop") ? 1 : 0.5f);
		// Building inside Engine.Asset keeps these prefabs out of the live scene. The 0 is
		// returned only because Asset takes a function that returns a value.
		Engine.Asset(() =>
		{
			Resource("soundPrefab", Obj("soundPrefab")).AddComponent<AudioSource>();
			var music = Resource("menuMusicPrefab", Obj("menuMusicPrefab"));
			// The menu music is a 60-second clip set to loop and marked as already playing.
			var source = Add<AudioSource>(music, a => { a.clip = new AudioClip("Music-Menu", 60); a.loop = true; a.isPlaying = true; });
			music.AddComponent<MenuMusicBehaviour>();
			Add<SoundMusicBehaviour>(music, m => m.audioSrc = source);
			// Each effect prefab carries an AutoDestroyer, so a copy made from it is removed three
			// seconds after it starts.
			foreach (string effect in new[] { "colliderPrefab", "smallFireExplosionPrefab", "smallDustExplosionPrefab", "thunderExplosionPrefab", "explosionPrefab", "feedbackShot", "gameOverCircle" })
				Resource(effect, Obj(effect)).AddComponent<AutoDestroyer>();
			Resource("loadingPrefab", Obj("loadingPrefab"));
			Resource("loadingPrefabGame", Obj("loadingPrefabGame"));
			Add<DataStore>(Resource("DataStore", Obj("DataStore")), d => d.worldList = Worlds());
			Resource("TimerHandler", Obj("TimerHandler")).AddComponent<TimerHandler>();
			// The wall block sits on the Blocks layer (8), the layer HeadBehaviour and
			// HelmetBehaviour react to, and starts with 30 health.
			Add<BarrierBehaviour>(Box(Art(Resource("shieldPrefab", Obj("shieldPrefab", null, 0, 0, 0, Blocks))), 2, 0.6f, 4), b => b.health = 30);
			var world = Box(Art(Resource("worldPrefab", Obj("worldPrefab"))), 3, 3);
			var icon = Art(Obj("World-Icon", world, 0, 0, -0.1f));
			Add<WorldItemBehaviour>(world, w => w.worldIcon = icon.renderer);
			foreach (string language in new[] { "en-us", "pt-br", "es" })
			{
				var library = Resource("images-" + language, Obj("images-" + language)).AddComponent<LanguageImageLibrary>();
				// Every public field of the library gets a texture named from the field name plus
				// the language.
				foreach (var field in typeof(LanguageImageLibrary).GetFields()) field.SetValue(library, Tex(field.Name + "-" + language));
			}
			return 0;
		});
	}

	/// <summary>The DataStore's world list: the first world and its first level unlocked.</summary>
	static GameWorld[] Worlds() => WorldNames.Select((name, w) => new GameWorld
	{
		worldName = name,
		worldIcon = Tex(name + "-icon"),
		worldLockedIcon = Tex(name + "-locked-icon"),
		unlocked = w == 0,
		worldLevels = Enumerable.Range(0, Levels).Select(l => new GameLevel
		{
			unlocked = w == 0 && l == 0,
			starRequirement = new[] { 100 + 100 * l, 300 + 200 * l, 600 + 300 * l },
		}).ToArray(),
	}).ToArray();

	// ---- scenes, in build order ----

	void RegisterScenes()
	{
		// Registration order is build order: Intro is scene 0 and the one LoadFirstScene loads,
		// and Language, Menu and world select follow as 1 to 3.
		Engine.RegisterScene("0.1 - Intro", Intro);
		Engine.RegisterScene("0.1.5 - Language", Language);
		Engine.RegisterScene("0.2 - Menu", Menu);
		Engine.RegisterScene(WorldSelect, WorldSelectScene);
		// All three level select scenes, indexes 4 to 6, share one builder.
		for (int w = 1; w <= WorldNames.Length; w++) Engine.RegisterScene("0.4 - Level Select" + w, LevelSelect);
		// Cutscene becomes scene 7 and the vote page scene 8.
		Engine.RegisterScene("0.5 - Cutscene", Cutscene);
		Engine.RegisterScene("0.6 - Vote Page", VotePage);
		for (int w = 1; w <= WorldNames.Length; w++)
			for (int l = 1; l <= Levels; l++)
			{
				// The loop variables are copied because each closure would otherwise see the final
				// w and l. Scene names come out as "1-01" up to "3-04", indexes 9 to 20.
				int world = w, level = l;
				Engine.RegisterScene($"{w}-{l:D2}", () => Level(world, level));
			}
	}

	void Intro()
	{
		Camera("GUICamera");
		// Phones get the touch intro with no skip button; desktop gets the PC starter and a skip
		// button.
		if (touch)
			Obj("Starter").AddComponent<StarterIntro>();
		else
		{
			Obj("Starter").AddComponent<StarterIntroPC>();
			SkipText(Button("Skip-Button", null, 5, -4)).AddComponent<WebSkipIntro>();
		}
	}

	/// <summary>What every menu scene has: its Starter, the GUI camera and the touch input.</summary>
	static void MenuScene(bool scroll = false)
	{
		Obj("Starter").AddComponent<StarterMenu>();
		Camera("GUICamera");
		if (scroll) Obj("Input").AddComponent<TouchHandlerScroll>();
		else Obj("Input").AddComponent<TouchHandlerBasic>();
	}

	static void Language()
	{
		MenuScene();
		Translated(Obj("Language-Selected", null, 0, 3), "language-selected");
		// These are the same three languages that have an images-language library among the
		// resources.
		string[] languages = { "en-us", "pt-br", "es" };
		for (int i = 0; i < languages.Length; i++)
		{
			string language = languages[i];
			// i = 0, 1 and 2 puts the buttons at x -4, 0 and 4.
			Add<LanguageSelector>(Button("Language-" + language, null, -4 + 4 * i, 0), s => s.language = language);
		}
	}

	static void Menu()
	{
		MenuScene();
		Translated(Obj("Game-Logo", null, 0, 3), "game-logo");
		Add<SceneChangerCaller>(Translated(Button("Play-Button", null, 0, 0), "play-button"), s => s.levelToLoad = WorldSelect);
		var options = Button("Options-Button", null, -6, -4);
		Clips(options, 0.5f, "OptionsIntro", "OptionsEnd");
		options.AddComponent<OptionsHandler>();
		// Only the effects switch is translated; the music switch keeps plain art.
		var fx = Translated(Button("FX-Switch", options, 0, 1.5f), "sfx-button");
		Add<SoundSwitchMenu>(fx, s => s.switchDisplay = Art(Obj("FX-Off", fx)));
		var music = Button("Music-Switch", options, 0, 3);
		Add<SoundSwitchMenu>(music, s => s.switchDisplay = Art(Obj("Music-Off", music)));
		var credits = Translated(Button("Credits-Button", null, 6, -4), "credits-button");
		// The window is nested in the credits button at (6, -4), so a local offset of (-6, 4, -1)
		// puts it at the screen centre, at z -2.
		var window = Translated(Obj("Credits-Window", credits, -6, 4, -1), "credits-window");
		SkipText(Button("Credits-Close", window, 0, -2)).AddComponent<CreditsCloseButton>();
		Add<CreditsHandler>(credits, c => c.creditsWindow = window);
		Backgrounds();
	}

	/// <summary>The moving art behind the menu.</summary>
	static void Backgrounds()
	{
		var background = Obj("Menu-Background", null, 0, 0, 5);
		var first = Art(Obj("Menu-Background-A", background)).transform;
		// The second layer starts at x 20, the same as objectDistance.
		var second = Art(Obj("Menu-Background-B", background, 20)).transform;
		Add<ModelParalaxAnimator>(background, m => { m.objectDistance = 20; m.speed = 0.02f; m.childObjects = new[] { first, second }; });
		// Sky at z 6, clouds at 4, and the fire and torch at 3 layer the menu from back to front.
		Add<TextureOffsetAnimator>(Art(Obj("Menu-Sky", null, 0, 0, 6)), t => { t.speed = 0.001f; t.backgroundIndex = 2; });
		Add<TextureOffsetBasicAnimator>(Art(Obj("Menu-Clouds", null, 0, 0, 4)), t => t.speed = 0.002f);
		// 4 columns by 2 lines make 8 frames.
		Add<SpriteAnimation>(Art(Obj("Menu-Fire", null, -3, 3, 3)), s => { s.loop = true; s.fps = 10; s.columns = 4; s.lines = 2; });
		Add<SpriteSheet>(Art(Obj("Menu-Torch", null, 3, 3, 3)), s => { s.loop = true; s.fps = 5; s.textures = new[] { Tex("torch-1"), Tex("torch-2"), Tex("torch-3") }; });
	}

	static void WorldSelectScene()
	{
		MenuScene(scroll: true);
		var worlds = Obj("Worlds");
		// A 16 by 10 box on its own ScrollDetector layer catches the scroll gestures and moves the
		// Worlds object.
		var scroll = Add<ScrollableObject>(Box(Obj("Scroll-Detector", null, 0, 0, 1, ScrollDetector), 16, 10),
			s => { s.sensitivity = 0.1f; s.horizontalScroll = true; s.hasLimit = true; s.targetTransform = worlds.transform; });
		Add<WorldSelectHandler>(worlds, h => { h.scrollObject = scroll; h.objectsVisible = 1; h.objectDistance = 4; });
		foreach (string page in new[] { "Prev-Page", "Next-Page" })
			Add<WorldPageHandler>(Button(page, null, page == "Prev-Page" ? -6 : 6, -4), p => { p.scroll = scroll; p.objectsPerPage = 1; });
		// This back button uses the scroll variant of the scene changer, while the other screens
		// use SceneChangerCaller.
		Add<SceneChangerCallerScroll>(Button("Back-Button", null, -6, 4), s => s.levelToLoad = "0.2 - Menu");
	}

	static void LevelSelect()
	{
		MenuScene();
		// The level item is built as an asset, so it shows up in the scene only through the copies
		// LevelSelectHandler makes; its three stars sit at x -1, 0 and 1 and share the
		// "level-star" texture.
		var item = Engine.Asset(() =>
		{
			var level = Box(Art(Obj("Level")), 2, 2);
			var info = Obj("Level-Info", level);
			var number = Obj("Level-Number", info).AddComponent<TextMesh>();
			var shadow = Obj("Level-Number-Shadow", info).AddComponent<TextMesh>();
			var stars = Enumerable.Range(1, 3).Select(k => Art(Obj("Level-Star-" + k, info, k - 2, -0.8f), "level-star")).ToArray();
			var locked = Art(Obj("Level-Locked", level));
			Add<LevelItemBehaviour>(level, b => { b.levelNumber = number; b.levelNumberDropShadow = shadow; b.levelInfoContainer = info; b.lockedIconGO = locked; b.levelStars = stars; });
			return level;
		});
		Add<LevelSelectHandler>(Obj("Levels", null, -3, 2), h => { h.objectDistance = 3; h.objectsVisible = 9; h.levelPrefab = item; });
		Add<SceneChangerCaller>(Button("Back-Button", null, -6, 4), s => s.levelToLoad = WorldSelect);
	}

	static void Cutscene()
	{
		MenuScene();
		Translated(Obj("Cutscene-Frame-2", null, -3, 1), "cutscene-frame-2");
		Translated(Obj("Cutscene-Frame-5", null, 3, 1), "cutscene-frame-5");
		// Skipping the cutscene leads to scene "1-01", the first level.
		Add<SceneChangerCaller>(SkipText(Button("Skip-Button", null, 5, -4)), s => s.levelToLoad = "1-01");
	}

	static void VotePage()
	{
		MenuScene();
		Translated(Obj("Timer-Window", null, 0, 1, 1), "timer-window");
		// Vote and Cancel both carry the same TimerVoteButton script.
		Button("Vote-Button", null, -3, -2).AddComponent<TimerVoteButton>();
		Button("Cancel-Button", null, 3, -2).AddComponent<TimerVoteButton>();
		Translated(Button("Vote-Now", null, 0, 3), "vote-now").AddComponent<VoteHandler>();
	}
}
