// Builds each scene's objects in code, in place of the Unity scenes, which are not written: names,
// parents, tags, active flags, components and the inspector fields the scripts read. Art and sound
// are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Maps each full path passed to Add to the object made for it; Add looks parents up here and
	/// Bind takes its targets from it.
	/// </summary>
	static Dictionary<string, GameObject> made;

	/// <summary>Registers the build's scene list and the WeaponShuriken prefab with the stand-in.</summary>
	public static void Register()
	{
		// Three named scenes, then Level-1 to Level-50, so Application.levelCount is 53 and
		// LoadLevel refuses any other name.
		Host.scenes = new List<string> { "IntroStory", "MainScreen", "TESTScene" };
		for (int i = 1; i <= 50; i++) Host.scenes.Add("Level-" + i);
		Host.sceneBuilder = Build;
		// The prefab is made like any object, then taken out of Host.objects: Find cannot reach
		// it, scene loads do not destroy it and it gets no Awake; Resources.Load("WeaponShuriken")
		// returns it.
		var shuriken = new GameObject("WeaponShuriken") { tag = "shuriken" };
		shuriken.AddComponent<WeaponShurikenScript>();
		Host.objects.Remove(shuriken);
		Host.prefabs["WeaponShuriken"] = shuriken;
	}

	static void Build(string scene)
	{
		// A fresh map for each scene, so objects kept from an earlier scene by DontDestroyOnLoad
		// are neither parents nor Bind targets here.
		made = new Dictionary<string, GameObject>();
		// Every scene makes the managers again; for _SoundManager, the SoundEffectManagerScript
		// Awake destroys this new copy once an instance is kept from an earlier scene.
		Add("_GameManager", typeof(GameManager));
		var sound = Add("_SoundManager", typeof(SoundEffectManagerScript)).GetComponent<SoundEffectManagerScript>();
		foreach (var source in new[] { "MenuMusicSource", "GameMusicSource", "EffectsSource" })
			Add("_SoundManager/" + source, typeof(AudioSource));
		// GetFields() gives only public fields; each single AudioClip field (menuMusic, gameMusic
		// and the three named effects) gets a blank clip named after it, while the effects array
		// is filled below.
		foreach (var field in typeof(SoundEffectManagerScript).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			field.SetValue(sound, Clip(field.Name));
		// 25 clips, effect0 to effect24, so effect indexes 0 to 24 are valid.
		sound.effects = Enumerable.Range(0, 25).Select(i => Clip("effect" + i)).ToArray();
		Add("_StatsManager", typeof(StatsManagerScript));
		Add("_LanguageManager", typeof(lngManager));

		if (scene == "IntroStory") {
			Add("_IntroStoryUIManager", typeof(IntroStoryUIManagerScript));
			Add("_UIStoryCanvas/PanelStory", typeof(Animator), typeof(PanelsMethodsScript));
			Texts("_UIStoryCanvas/PanelStory", "ButtonStoryText1 ButtonStoryText2 ButtonStoryText3 ButtonTextSkip");
		} else if (scene == "MainScreen") {
			MainScreen();
		} else if (scene == "TESTScene") {
			Add("_TESTScenePlay", typeof(TESTScenePlay));
			Add("Canvas/DropdownScenes", typeof(Dropdown));
		} else {
			// Any other name is taken as Level-N; a name of another form makes int.Parse throw.
			Level(int.Parse(scene.Replace("Level-", "")));
		}
		// Bind runs after every object exists, so a field can point at an object made after its
		// own.
		Bind();
	}

	static void MainScreen()
	{
		const string canvas = "_UIMenuCanvas/";
		Add("_MenuUIManager", typeof(MenuUIManager));
		foreach (var panel in new[] { "PanelMain", "PanelShopDojo", "PanelFreebies", "PanelOptions", "PanelCredits", "PanelDialogBox", "PanelDialogBoxNewCareer", "PanelReklam" })
			Add(canvas + panel, typeof(Animator)).SetActive(false);
		Add(canvas + "ImageLoadingBackground", typeof(Image)).SetActive(false);
		Texts(canvas + "PanelMain", "TextPlay TextOptions TextExit TextInfo TextFrees TextDojo");
		Texts(canvas + "PanelOptions", "TextLanguages TextSettings TextMusic TextEffects TextResetData TextOptionsBACK");
		Add(canvas + "PanelOptions/ToggleMusicOnOff", typeof(Toggle));
		Add(canvas + "PanelOptions/ToggleEffectsOnOff", typeof(Toggle));
		Texts(canvas + "PanelDialogBox", "TextQuit TextSayYes TextSayNo");
		Texts(canvas + "PanelDialogBoxNewCareer", "TextQuitNewCareer TextSayYesNewCareer TextSayNoNewCareer");
		Texts(canvas + "PanelFreebies", "TextCoins TextVideo TextInstall TextTotalCoinsInFreebies");
		Texts(canvas + "PanelShopDojo", "TextShop TextBuyUnlimitedTanto TextBuyBlueSkin TextTotalCoins TextBuyResult");
		Add(canvas + "PanelShopDojo/ButtonRemoveAds", typeof(Button));
		Add(canvas + "PanelShopDojo/ButtonRestorePurchases", typeof(Button));
		Texts(canvas + "PanelShopDojo/ButtonRemoveAds", "TextBuyRemoveAds");
		Texts(canvas + "PanelShopDojo/ButtonRestorePurchases", "TextRestorePurchases");
	}

	static void Level(int number)
	{
		const string canvas = "_UILevelCanvas/";
		Add("Level-" + number, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = new Sprite { name = "flag-" + number };
		var options = Add("LEVEL-OPTIONS", typeof(LevelOptionsController)).GetComponent<LevelOptionsController>();
		// Level 1 is the only tutorial level; every fifth level (5, 10, ..., 50) is a bonus level,
		// each with 30 as its time-out.
		options.IsTutorialLevel = number == 1;
		options.IsBonusLevel = number % 5 == 0;
		options.BonusTimeOut = 30f;
		Add("Player", typeof(Animator), typeof(Collider2D), typeof(PlayerControllerScript), typeof(PlayerAnimationMethods), typeof(SmoothFollowPlayerScript)).tag = "Player";
		var camera = Add("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		var touch = Add("TouchController", typeof(TouchController)).GetComponent<TouchController>();
		// Walk, A, B and J are the names GetStick and GetZone can find; any other name gives null.
		touch.sticks = new[] { new TouchStick { name = "Walk" } };
		touch.touchZones = new[] { new TouchZone { name = "A" }, new TouchZone { name = "B" }, new TouchZone { name = "J" } };
		Add("_LevelsManager", typeof(LevelsManagerScript));
		Add("_LevelsUIManager", typeof(LevelsUIManagerScript));
		Add("_PanelPauseUIController", typeof(PanelPauseUIControllerScript));

		Add(canvas + "PanelInstantMessage", typeof(Animator), typeof(PanelInstantMessageController), typeof(PanelsMethodsScript)).SetActive(false);
		Add(canvas + "PanelInstantMessage/ImageClanSymbolLevel", typeof(Image));
		Texts(canvas + "PanelInstantMessage", "TextLevelName");
		Add(canvas + "PanelPauseAndStats", typeof(Animator));
		Texts(canvas + "PanelPauseAndStats", "TextPlayerKillsByLevel TextResult");
		foreach (var button in new[] { "ButtonContinueWithVideo", "ButtonContinueWithCoins", "ButtonNextLevel" })
			Add(canvas + "PanelPauseAndStats/" + button, typeof(Button));
		Texts(canvas + "PanelPauseAndStats/ButtonContinueWithVideo", "TextWatchVideoFree");
		Texts(canvas + "PanelPauseAndStats/ButtonContinueWithCoins", "Text");
		Texts(canvas + "PanelHeadDisplay", "TextHealth TextCoins TextTanto");
		Add(canvas + "PanelHeadDisplay/Slider", typeof(Slider));
		Add(canvas + "PanelHeadDisplayTimer/ButtonPause", typeof(Button));
		Add(canvas + "PanelHeadDisplayTimer/ImageTimer", typeof(Image)).SetActive(false);
		// Texts returns the last object made, here the only one, TextTimer, which starts inactive.
		Texts(canvas + "PanelHeadDisplayTimer", "TextTimer").SetActive(false);
		Add(canvas + "CanvasBlood/PanelBloodForEnemy", typeof(Animator), typeof(CanvasRenderer), typeof(PanelsMethodsScript)).SetActive(false);
		Add(canvas + "CanvasBlood/PanelBloodForPlayer", typeof(Animator), typeof(CanvasRenderer), typeof(PanelsMethodsScript)).SetActive(false);
		Add(canvas + "HitRedWhite", typeof(ParticleSystem));
		Add(canvas + "ShowPlus1", typeof(Animator), typeof(DisappearAnimationEvents));
		// TrimEnd drops the slash, so TextTutorial_Shuriken is a direct child of _UILevelCanvas;
		// it starts inactive.
		Texts(canvas.TrimEnd('/'), "TextTutorial_Shuriken").SetActive(false);
		Add(canvas + "PanelDialogBoxInLevels", typeof(Animator)).SetActive(false);
		Texts(canvas + "PanelDialogBoxInLevels", "TextQuit TextSayYes TextSayNo");

		Add("AirNinja", typeof(Animator), typeof(AirNinjaScript)).transform.position = new Vector3(3, -1, 0);
		Add("BlackNinja", typeof(Animator), typeof(BlackNinjaScript)).transform.position = new Vector3(6, 0, 0);
		Add("KillZone", typeof(KillZoneScript)).transform.position = new Vector3(0, -10, 0);
		Add("Border", typeof(Collider2D), typeof(BorderControllerScript)).transform.position = new Vector3(-10, 0, 0);
		var flag = Add("FlagCircle", typeof(SpriteRenderer), typeof(ClanFlagCircleManager));
		flag.tag = "FlagCircle";
		flag.transform.position = new Vector3(0, 3, 0);
	}

	/// <summary>Makes the object at path, and any parent it lacks, with the given components.</summary>
	static GameObject Add(string path, params Type[] components)
	{
		int slash = path.LastIndexOf('/');
		// A missing parent is made first, recursively and with no components: Add("a/b/c") with
		// nothing made makes a, then a/b, then c under it. A path already made is reused as the
		// parent.
		var parent = slash < 0 ? null : made.GetValueOrDefault(path.Substring(0, slash)) ?? Add(path.Substring(0, slash));
		var go = new GameObject(path.Substring(slash + 1));
		go.transform.parent = parent?.transform;
		foreach (var type in components) go.AddComponent(type);
		made[path] = go;
		return go;
	}

	/// <summary>Adds a Text child for each name; returns the last.</summary>
	static GameObject Texts(string parent, string names)
	{
		GameObject last = null;
		foreach (var name in names.Split(' ')) last = Add(parent + "/" + name, typeof(Text));
		return last;
	}

	static AudioClip Clip(string name)
	{
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}

	/// <summary>Binds each script's empty public or [SerializeField] object field to the object of the same name.</summary>
	static void Bind()
	{
		foreach (var go in made.Values)
			foreach (var script in go.GetComponents<MonoBehaviour>())
				foreach (var field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					// Only fields an inspector would show: public ones or those marked
					// SerializeField.
					bool inspector = field.IsPublic || field.IsDefined(typeof(SerializeField));
					bool objectField = field.FieldType == typeof(GameObject) || field.FieldType.IsSubclassOf(typeof(Component));
					// Only null GameObject or Component fields are filled, so values assigned
					// earlier in Build stay.
					if (!inspector || !objectField || field.GetValue(script) != null) continue;
					// Names match without regard to case: the MenuMusicSource field finds the
					// object _SoundManager/MenuMusicSource. If two objects share a name, the first
					// one made.Values yields wins.
					var target = made.Values.FirstOrDefault(o => string.Equals(o.name, field.Name, StringComparison.OrdinalIgnoreCase));
					if (target == null) continue;
					// A component field gets the target's component of the field's type, or stays
					// null when the target has none.
					field.SetValue(script, field.FieldType == typeof(GameObject) ? target : target.GetComponent(field.FieldType));
				}
	}
}
