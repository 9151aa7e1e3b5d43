// The scene the game expects, built in code: Unity would load it from a scene file and prefabs that
// are not here. Art is blank; each prefab's unset component fields get blank children named after them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scene
{
	// The frog's data states (shared/REFERENCE.md J28); pier idles play once, the rest loop.
	static readonly string[] pierStates = { "idle_alap", "idle1", "idle2", "idle_3_integetes", "Ing_integetes", "idle4", "torna2", "torna3" };
	static readonly string[] otherStates = { "wingsuit", "surf kezdes", "surf", "Ing_uszas", "Ing_superman", "Ing_superman_2", "indulas" };
	// The water line's height above the foreground layer.
	const float WaterLine = 230;

	/// <summary>Builds the scene objects in the order Unity would wake them; the next frame starts the game.</summary>
	public static void Build()
	{
		new GameObject("BGMusic").AddComponent<AudioSource>().loop = true;
		BuildLoadedData();

		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 320;
		cam.transform.position = new Vector3(0, 0, -1500);
		GameObject camNoZoom = new GameObject("IngameCameraNoZoom");
		camNoZoom.AddComponent<Camera>().orthographicSize = 320;
		camNoZoom.transform.position = new Vector3(0, 0, -1500);

		new GameObject("TimerManager").AddComponent<TimerManager>();
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		sound.Parent = sound.transform;
		foreach (string clip in Enum.GetNames(typeof(SoundManager.SoundClips)))
			sound.l_sounds.Add(Resources.Load("Sounds/" + clip, typeof(AudioClip)) as AudioClip);
		new GameObject("HUDFPS").AddComponent<HUDFPS>();
		// GarbageCollectManager is internal to the game's assembly.
		new GameObject("GarbageCollectManager").AddComponent(typeof(Gamelogic).Assembly.GetType("GarbageCollectManager"));
		CartoonFXManager fx = new GameObject("CartoonFXManager").AddComponent<CartoonFXManager>();
		fx.ParticleExamples = new GameObject[Enum.GetValues(typeof(CartoonFXManager.eParticleIdx)).Length];
		for (int i = 0; i < fx.ParticleExamples.Length; i++)
			fx.ParticleExamples[i] = Prefab<ParticleSystem>(((CartoonFXManager.eParticleIdx)i).ToString()).gameObject;

		GUIPopUpLayer popups = new GameObject("GUIPopUpLayer").AddComponent<GUIPopUpLayer>();
		popups.ZPosition = 0;
		popups.popupLayerElements = new List<GUIPopUp> {
			ShopPrefab(), Prefab<PauseGUI>("PauseGUI"), IapPrefab(), Prefab<EndGameGUI>("EndGameGUI"),
			Prefab<IngameLoading>("IngameLoading"), Prefab<MysteryBoxGUI>("MysteryBoxGUI"), Prefab<TutorialGUI>("TutorialGUI"),
			Prefab<ResetPopupGUI>("ResetPopupGUI"), Prefab<DayCounterGUI>("DayCounterGUI"), Prefab<PopupOK>("PopupOK"),
			Prefab<ExitGUI>("ExitGUI") };

		GUIBarLayer bars = new GameObject("GUIBarLayer").AddComponent<GUIBarLayer>();
		bars.barLayerElements = new List<GUIBar> { MainMenuPrefab(), Prefab<IngameGUI>("IngameGUI") };

		Gamelogic logic = new GameObject("Gamelogic").AddComponent<Gamelogic>();
		logic.frogPrefab = FrogPrefab();
		logic.gameModePrefab = Prefab<GameMode>("GameMode");
		logic.themePrefabs = new List<IngameTheme> { ThemePrefab(IngameTheme.eIngameThemeType.sea), ThemePrefab(IngameTheme.eIngameThemeType.mountain) };
	}

	/// <summary>
	/// A blank one-bone skeleton with a short animation for every state the code plays, and one atlas
	/// (a blank texture) of four frames of different sizes: each state shows one of them on the bone.
	/// </summary>
	static void BuildLoadedData()
	{
		XMLHolder data = new GameObject("LoadedData").AddComponent<XMLHolder>();
		data.skeletonData = new SkeletonData();
		data.skeletonData.bones.Add(new BoneFixData(1, "body", 0));
		TextureAtlas atlas = new TextureAtlas();
		atlas.id = 1;
		atlas.filename = "froggy";
		atlas.uvs = new ListedDictionary8();
		for (int i = 0; i < 4; i++)
			atlas.uvs.Add("frog_" + i, new Rect(i * 0.25f, 0, 0.25f, 0.25f * (i + 1)));
		data.atlases.Add(atlas.id, atlas);
		int id = 0;
		foreach (string state in pierStates)
			AddState(data, state, ++id, false);
		foreach (string state in otherStates)
			AddState(data, state, ++id, true);
	}

	static void AddState(XMLHolder data, string name, int id, bool loop)
	{
		AnimationData anim = new AnimationData(name);
		anim.Frames = 4;
		anim.Loop = loop;
		data.skeletonData.animations.Add(anim);
		FroggyObjectDataState state = new FroggyObjectDataState();
		state.Id = id;
		state.Name = name;
		state.Animations = new List<string> { name };
		data.dataStates.Add(name, state);
		SpriteData sprite = new SpriteData();
		sprite.Id = id;
		sprite.Name = name;
		sprite.atlasId = 1;
		sprite.frames.Add("frog_" + id % 4);
		data.spriteDatas.Add(id, sprite);
		data.triads.Add(new FroggyObjectTriad(1, id, id));
	}

	static Frog FrogPrefab()
	{
		Frog frog = Host.CreatePrefab("Frog").AddComponent<Frog>();
		frog.gameObject.AddComponent<CharacterController>();
		frog.visual_skeletal = Child(frog.transform, "visual_skeletal").AddComponent<Froggy>();
		frog.visual_skeletal.prefab_plane = Prefab<SpritePlaneScript>("plane");
		Blank(frog.visual_skeletal.prefab_plane.gameObject.AddComponent<PackedSprite>());
		frog.ragdollPrefab = Prefab<FroggyRagdoll>("ragdoll").transform;
		frog.ragdollPrefab.gameObject.AddComponent<Rigidbody>();
		Fill(frog);
		return frog;
	}

	static IngameTheme ThemePrefab(IngameTheme.eIngameThemeType type)
	{
		IngameTheme theme = Host.CreatePrefab(type.ToString()).AddComponent<IngameTheme>();
		theme.Type = type;
		theme.Layer_Background = Child(theme.transform, "Background").transform;
		theme.Layer_Foreground = Child(theme.transform, "Foreground").transform;
		theme.Layer_InAir = Child(theme.transform, "InAir").transform;
		// The surface the frog meets (water, or lava on the mountain theme): its top lies 40 below the water line, deep enough for the first jumps' tap hand (Frog.cs:634).
		GameObject surface = Child(theme.Layer_Foreground, "dynamic_water");
		surface.transform.localPosition = new Vector3(0, WaterLine, 0);
		theme.DynamicWater = surface.AddComponent<Water>();
		theme.DynamicWater.themeType = type;
		theme.DynamicWater.Tension = 0.025f;
		theme.DynamicWater.Dampening = 0.025f;
		theme.DynamicWater.Spread = 0.25f;
		IngameObject surfaceType = surface.AddComponent<IngameObject>();
		surfaceType.type = type == IngameTheme.eIngameThemeType.sea ? IngameObject.Type.water : IngameObject.Type.lava;
		BoxCollider box = surface.AddComponent<BoxCollider>();
		box.center = new Vector3(0, -120, 0);
		box.size = new Vector3(8000, 160, 100000);
		if (type == IngameTheme.eIngameThemeType.sea)
		{
			theme.lauchMachine = Child(theme.transform, "lauchMachine").AddComponent<LauchMachine>();
			theme.lauchMachine.FX_smoke = Child(theme.lauchMachine.transform, "FX_smoke").AddComponent<ParticleSystem>().transform;
			Fill(theme.lauchMachine);
		}
		theme.WaterSplash = Child(theme.Layer_InAir, "WaterSplash").AddComponent<WaterSplash>();
		Blank(theme.WaterSplash.gameObject.AddComponent<PackedSprite>());
		theme.WaterSplash.gameObject.AddComponent<IngameMovingObject>();
		Fill(theme.WaterSplash);
		theme.BestDistanceComp = Child(theme.Layer_InAir, "BestDistanceComp").AddComponent<IngameMovingObject>();

		// Slow layers keep their objects on screen long: enough mountains and far objects for a long run.
		Pool(theme.FarWaterObjectList, theme.Layer_Background, "farwater", 4, null, 0);
		Pool(theme.MountainList, theme.Layer_Background, "mountain", 8, null, 0);
		Pool(theme.CloudList, theme.Layer_InAir, "cloud", 2, null, 0);
		Pool(theme.StarList, theme.Layer_InAir, "star", 12, IngameObject.Type.star, 40);
		Pool(theme.StarGoldList, theme.Layer_InAir, "star_gold", 4, IngameObject.Type.star_gold, 40);
		Pool(theme.FlyingIngameObjectList, theme.Layer_InAir, "bird", 2, IngameObject.Type.bird, 50);
		Pool(theme.OnWaterHelperIngameObjectList_bubbles, theme.Layer_Foreground, "bubble", 3, IngameObject.Type.bubble, 60);
		Pool(theme.OnWaterHelperIngameObjectList_mines, theme.Layer_Foreground, "mine", 3, IngameObject.Type.akna, 60);
		foreach (IngameObject.Type helper in new[] { IngameObject.Type.beachball, IngameObject.Type.barrel })
			Pool(theme.OnWaterHelperIngameObjectList_others, theme.Layer_Foreground, helper.ToString(), 2, helper, 60);
		foreach (IngameObject.Type enemy in new[] { IngameObject.Type.waterlily, IngameObject.Type.faronk, IngameObject.Type.bouy, IngameObject.Type.chicken, IngameObject.Type.yacht })
			Pool(theme.OnWaterEnemyIngameObjectList, theme.Layer_Foreground, enemy.ToString(), 2, enemy, 60);
		Pool(theme.MysteryBoxList, theme.Layer_InAir, "mystery_box", 2, IngameObject.Type.mystery_box, 60);
		Pool(theme.PowerupList, theme.Layer_InAir, "magnet", 2, IngameObject.Type.magnet, 60);
		Pool(theme.LavaStoneList, theme.Layer_InAir, "lava_stone", 5, IngameObject.Type.lava_stone, 50);
		foreach (IngameMovingObject star in theme.StarList)
			star.gameObject.AddComponent<FroggyMagnet>();
		foreach (IngameMovingObject bird in theme.FlyingIngameObjectList)
			Child(bird.transform, "visual").AddComponent<PackedSprite>().gameObject.AddComponent<Animation>();
		// Only the sea theme has the launch machine.
		Fill(theme, "lauchMachine");
		return theme;
	}

	static void Pool(List<IngameMovingObject> pool, Transform layer, string name, int count, IngameObject.Type? type, float radius)
	{
		for (int i = 0; i < count; i++)
		{
			GameObject go = Child(layer, name);
			// What floats on the foreground rides the water line, where the frog bounces and surfs.
			if (layer.name == "Foreground")
				go.transform.localPosition = new Vector3(0, WaterLine, 0);
			Blank(go.AddComponent<PackedSprite>());
			if (type != null)
			{
				IngameObject data = go.AddComponent<IngameObject>();
				data.type = type.Value;
				data.colliderRadius = radius;
			}
			pool.Add(go.AddComponent<IngameMovingObject>());
		}
	}

	static MainMenuGUI MainMenuPrefab()
	{
		MainMenuGUI menu = Prefab<MainMenuGUI>("MainMenuGUI");
		foreach (UIButton sound in new[] { menu.btn_music_on, menu.btn_music_off, menu.btn_voice_on, menu.btn_voice_off })
			sound.gameObject.AddComponent<FakeAnimation3D>();
		Child(Child(menu.transform, "bgrs").transform, "froggy").AddComponent<Animation>();
		// SetLabels hides the button alone: the label is its child.
		menu.lbl_longestjump.transform.parent = menu.btn_longestjump.transform;
		return menu;
	}

	static UpgradeGUI ShopPrefab()
	{
		UpgradeGUI shop = Prefab<UpgradeGUI>("UpgradeGUI");
		shop.i_card.gameObject.AddComponent<UIListItemContainer>();
		Cards(shop.i_card);
		return shop;
	}

	static void Cards(UpgradeGUIItem card)
	{
		card.upgradeTags = new List<UIProgressBar>();
		for (int i = 0; i < 5; i++)
			card.upgradeTags.Add(Child(card.transform, "tag" + i).AddComponent<UIProgressBar>());
		card.iconPrefabs = new List<UpgradeIcon>();
		foreach (Upgrade.Type type in Enum.GetValues(typeof(Upgrade.Type)))
		{
			UpgradeIcon icon = Prefab<UpgradeIcon>("icon_" + type);
			icon.type = type;
			icon.gameObject.AddComponent<UIButton>();
			card.iconPrefabs.Add(icon);
		}
	}

	static IAP_Screen IapPrefab()
	{
		IAP_Screen iap = Prefab<IAP_Screen>("IAP_Screen");
		foreach (IAP_ScreenItem card in new[] { iap.i_card_Facebook, iap.i_card_WatchVideo, iap.i_card_Cash, iap.i_card_Upgrade })
			card.gameObject.AddComponent<UIListItemContainer>();
		return iap;
	}

	/// <summary>A prefab with one component, its unset fields filled.</summary>
	static T Prefab<T>(string name) where T : Component
	{
		T component = BlankPrefab(name).AddComponent<T>();
		Fill(component);
		return component;
	}

	static GameObject BlankPrefab(string name)
	{
		GameObject go = Host.CreatePrefab(name);
		go.AddComponent<Renderer>();
		return go;
	}

	static GameObject Child(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>
	/// Gives every unset public component field a blank object named after the field: a child, or for a
	/// prefab reference (a name with "prefab", or a card) a prefab of its own; an unset list an empty one.
	/// Runtime sound handles stay unset.
	/// </summary>
	static void Fill(Component component, params string[] skip)
	{
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (Array.IndexOf(skip, field.Name) >= 0)
				continue;
			Type type = field.FieldType;
			// Unity's serializer leaves no public list null.
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(component) == null)
				field.SetValue(component, Activator.CreateInstance(type));
			bool isObject = type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && type != typeof(AudioSource));
			if (!isObject || field.IsDefined(typeof(NonSerializedAttribute)) || type.IsAbstract || field.GetValue(component) as Object != null)
				continue;
			bool prefab = field.Name.ToLower().Contains("prefab") || field.Name.StartsWith("i_card");
			GameObject go = prefab ? BlankPrefab(field.Name) : Child(component.transform, field.Name);
			if (type == typeof(GameObject))
			{
				field.SetValue(component, go);
				continue;
			}
			Component value = type == typeof(Transform) ? go.transform : go.AddComponent(type);
			field.SetValue(component, value);
			if (value is PackedSprite)
				Blank((PackedSprite)value);
			if (!(value is Transform))
				Fill(value);
		}
	}

	/// <summary>Blank animations, enough for every state index the code plays.</summary>
	static void Blank(PackedSprite sprite)
	{
		sprite.width = 64;
		sprite.height = 64;
		sprite.animations = new UVAnimation[8];
		for (int i = 0; i < sprite.animations.Length; i++)
			sprite.animations[i] = new UVAnimation();
	}
}
