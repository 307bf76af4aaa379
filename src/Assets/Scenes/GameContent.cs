using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands in for the scene and prefab assets that Unity builds from files the scripts don't hold:
/// the "Preloader" and "Game" scenes and the prefabs that the game loads, in their plainest form:
/// objects, the game's components on them and the named children and inspector fields that the code reads. No art.
/// The engine stand-in calls LoadScene and LoadPrefab.
/// </summary>
public static class GameContent
{
	#region Scenes

	public static void LoadScene(string name)
	{
		switch (name)
		{
			case "Preloader":
				_BuildPreloader();
				break;
			case "Game":
				_BuildGame();
				break;
			default:
				Debug.LogError("GameContent: no scene " + name);
				break;
		}
	}

	static void _BuildPreloader()
	{
		GameObject root = _Make("PreloaderUI", null);
		Preloader preloader = _Make("Preloader", null).AddComponent<Preloader>();
		preloader.nguiRoot = root;
		preloader.label = _Make("Label", root.transform).AddComponent<UILabel>();
		preloader.fill = _Make("Fill", root.transform).AddComponent<UISprite>();
	}

	static void _BuildGame()
	{
		GameObject cameraContainer = _Make("CameraContainer", null);
		GameObject mainCamera = _Make("Main Camera", cameraContainer.transform);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>().orthographicSize = 20f;
		ZoomCamera zoomCamera = mainCamera.AddComponent<ZoomCamera>();
		zoomCamera.mirrorCameras = new Camera[0];

		GameObject gui = _Make("GUI", null);
		_Make("GuiCamera", gui.transform, typeof(Camera), typeof(UICamera));
		_Make("TopGUICamera", null, typeof(Camera), typeof(UICamera));

		GameObject parallax = _Make("BackgroundParallax", null);
		GameObject parallaxCameras = _Make("ParallaxCameraContainer", parallax.transform);
		_Make("CloudParallaxCameraBack1", parallaxCameras.transform, typeof(Camera));
		_Make("CloudParallaxCameraBack2", parallaxCameras.transform, typeof(Camera));
		_Make("CloudLayerBack1", _Make("CloudBack1", parallax.transform).transform);
		_Make("CloudLayerBack2", _Make("CloudBack2", parallax.transform).transform);

		GameObject gameWorld = _Make("GameWorld", null);
		GameObject floor = _Make("Floor", gameWorld.transform, typeof(Floor));
		floor.tag = "WorldSelect";
		floor.transform.localPosition = new Vector3(0f, 0f, 5f);
		_Make("HouseContainer", floor.transform);
		// the ground the tower stands on: a platform that bricks are placed on
		floor.AddComponent<PlatformCollider>();
		BoxCollider ground = floor.AddComponent<BoxCollider>();
		ground.center = new Vector3(0f, 7.1f, 0f);
		ground.size = new Vector3(12f, 1f, 2f);
		floor.layer = LayerMask.NameToLayer("Physical");
		_Make("Top", gui.transform);
		_Make("Center", gui.transform);

		GameObject worldSelect = _Make("WorldSelect", gui.transform);
		GameObject worldItemLists = _Make("WorldItemListContainer", worldSelect.transform, typeof(WorldItemListContainer));
		worldItemLists.tag = "WorldSelect";
		_Make("Container", worldItemLists.transform);
		GameObject scoreBoards = _Make("ScoreBoardContainer", worldSelect.transform, typeof(WorldScoreBoardContainer));
		scoreBoards.tag = "WorldSelect";
		_Make("Container", scoreBoards.transform);
		_Button("StartButton", worldSelect.transform, GameEvent.START_WORLD).tag = "WorldSelect";
		_PopupButton("ShopButton", worldSelect.transform, "Menu").tag = "WorldSelect";
		_Make("SettingButtons", worldSelect.transform).tag = "WorldSelect";

		BrickManager brickManager = _Make("BrickManager", null).AddComponent<BrickManager>();
		brickManager.objectPrefabs = new GameObject[_BRICK_SHAPES.Length];
		for (int i = 0; i < _BRICK_SHAPES.Length; i++)
		{
			int brickNr = i;
			brickManager.objectPrefabs[i] = Engine.BuildAsset(delegate { return _Brick(brickNr); });
		}
		zoomCamera.brickManager = brickManager;

		GameObject gameFlow = _Make("GameFlow", null);
		InputManager inputManager = _Make("InputManager", null).AddComponent<InputManager>();
		inputManager.brickManager = brickManager;
		inputManager.gameLogic = gameFlow.AddComponent<GameFlow>();
		_Make("TouchControlManager", null, typeof(TouchControlManager));
		_Make("PhysicsManager", null).AddComponent<PhysicsManager>().brickPhysicsMaterial = new PhysicMaterial();

		_WorldSelectScene();
		_RoundScene();
		_MagicAndEnemyScene();
		_ShopScene();
		_TutorialScene();
		_SocialScene();
	}

	// the seven bricks, in cells of one unit around the brick's centre: I, O, T, S, Z, J, L
	static readonly float[][] _BRICK_SHAPES = new float[][]
	{
		new float[] { -1.5f, 0f, -0.5f, 0f, 0.5f, 0f, 1.5f, 0f },
		new float[] { -0.5f, -0.5f, 0.5f, -0.5f, -0.5f, 0.5f, 0.5f, 0.5f },
		new float[] { -1f, 0f, 0f, 0f, 1f, 0f, 0f, 1f },
		new float[] { -1f, 0f, 0f, 0f, 0f, 1f, 1f, 1f },
		new float[] { -1f, 1f, 0f, 1f, 0f, 0f, 1f, 0f },
		new float[] { -1f, 1f, -1f, 0f, 0f, 0f, 1f, 0f },
		new float[] { -1f, 0f, 0f, 0f, 1f, 0f, 1f, 1f },
	};

	static GameObject _Brick(int brickNr)
	{
		GameObject root = _Make("Brick" + brickNr, null, typeof(Rigidbody), typeof(BrickCollider));
		root.AddComponent<Brick>().brickNr = brickNr;
		root.layer = LayerMask.NameToLayer("Physical");
		GameObject colliders = _Make("Collider", root.transform);
		float[] cells = _BRICK_SHAPES[brickNr];
		for (int i = 0; i < cells.Length; i += 2)
		{
			GameObject cell = _Make("Block" + (i / 2), colliders.transform, typeof(BoxCollider), typeof(tk2dSprite));
			cell.transform.localPosition = new Vector3(cells[i], cells[i + 1], 0f);
			cell.layer = root.layer;
		}
		return root;
	}

	#endregion

	#region Prefabs

	static Dictionary<string, Func<GameObject>> _prefabs;

	static void _BootPrefabs()
	{
		_prefabs["Popup/PopupUI"] = _PopupUI;
		_prefabs["GUI/StartMessagePanel"] = _StartMessagePanel;
		_prefabs["Game/DangerLabel"] = _DangerLabel;
	}

	static GameObject _DangerLabel()
	{
		GameObject root = _Make("DangerLabel", null, typeof(DangerLabelBehaviour));
		_Make("DangerMarker", root.transform, typeof(UISprite));
		return root;
	}

	static GameObject _StartMessagePanel()
	{
		GameObject root = _Make("StartMessagePanel", null);
		DriftingMessagePanel panel = root.AddComponent<DriftingMessagePanel>();
		panel.content = _Make("Content", root.transform);
		panel.message1Label = _Make("Message1", panel.content.transform).AddComponent<UILabel>();
		panel.message2Label = _Make("Message2", panel.content.transform).AddComponent<UILabel>();
		return root;
	}

	static GameObject _PopupUI()
	{
		GameObject root = _Make("PopupUI", null);
		GameObject popupCamera = _Make("PopupCamera", root.transform, typeof(Camera), typeof(UICamera));
		GameObject anchor = _Make("Anchor", popupCamera.transform, typeof(UIAnchor));
		GameObject panel = _Make("Panel", anchor.transform, typeof(UIPanel));
		_Make("PopupLayer", panel.transform);
		return root;
	}

	public static GameObject LoadPrefab(string path)
	{
		if (_prefabs == null)
		{
			_prefabs = new Dictionary<string, Func<GameObject>>();
			_BootPrefabs();
			_WorldSelectPrefabs();
			_RoundPrefabs();
			_MagicAndEnemyPrefabs();
			_ShopPrefabs();
			_TutorialPrefabs();
			_SocialPrefabs();
		}
		Func<GameObject> build;
		if (!_prefabs.TryGetValue(path, out build))
		{
			return null;
		}
		return Engine.BuildAsset(build);
	}

	#endregion

	#region World select and missions (scene objects, prefabs)

	// where the menu objects sit off screen while they are hidden
	static readonly Vector2 _HIDDEN = new Vector2(0f, -1000f);

	static void _WorldSelectScene()
	{
		// the menu objects that MainStateController moves by label in MAIN; hidden on the title screen and in a round
		foreach (string name in new string[] { "StartButton", "ShopButton", "SettingButtons", "ScoreBoardContainer" })
		{
			GameObject menuObject = _Scene("GUI/WorldSelect/" + name).gameObject;
			menuObject.transform.localPosition = _HIDDEN;
			_Movement(menuObject, "Show", Vector2.zero, 0f);
			_Movement(menuObject, "ShowDelayed", Vector2.zero, 0.5f);
			_Movement(menuObject, "Hide", _HIDDEN, 0f, "START", "INTRO");
		}
		// the mission lists: MissionUpdateStateController waits for "Show" when it comes from the menus
		GameObject lists = _Scene("GUI/WorldSelect/WorldItemListContainer").gameObject;
		lists.transform.localPosition = _HIDDEN;
		_Movement(lists, "Show", Vector2.zero, 0f, "MAIN", "MISSION_UPDATE");
		_Movement(lists, "Hide", _HIDDEN, 0f, "START", "INTRO");

		GameObject navigation = _Make("WorldNavigation", _Scene("GUI/WorldSelect"), typeof(WorldNavigation));
		foreach (string name in new string[] { "PrevButton", "NextButton" })
		{
			GameObject button = _Make(name, navigation.transform, typeof(BoxCollider), typeof(UIButton));
			_Movement(button, "Show", Vector2.zero, 0f);
			_Movement(button, "Hide", _HIDDEN, 0f);
		}
		GameObject pagination = _Make("WorldPagination", _Scene("GUI/WorldSelect"), typeof(UIWorldPagination));
		for (int i = 0; i < 6; i++)
		{
			_Make("PageIndicatorWhite", pagination.transform).transform.localPosition = new Vector3(i * 20f, 0f, 0f);
		}

		// the banner that slides in when a mission is completed
		GameObject notification = _Make("AchievementNotification", _Scene("GUI/Top"), typeof(AchievementNotification));
		_Make("Label", notification.transform, typeof(UILabel));
		_Make("Flash", notification.transform, typeof(UISprite), typeof(UISpriteAnimation));
	}

	static StateChangeMovement _Movement(GameObject go, string label, Vector2 target, float delay, params string[] states)
	{
		StateChangeMovement movement = go.AddComponent<StateChangeMovement>();
		movement.label = label;
		movement.targetPos = target;
		movement.time = 0.5f;
		movement.delay = delay;
		movement.states = new StatePicker[states.Length];
		for (int i = 0; i < states.Length; i++)
		{
			movement.states[i] = new StatePicker();
			movement.states[i].selected = states[i];
		}
		movement.instantStates = new StatePicker[0];
		return movement;
	}

	static void _WorldSelectPrefabs()
	{
		_prefabs["Popup/QualityPopup"] = _QualityPopup;
		_prefabs["Game/Houses/Bungalow"] = delegate { return _House("Bungalow"); };
		_prefabs["Game/Houses/Castle"] = delegate { return _House("Castle"); };
		_prefabs["Game/Houses/PotOfGold"] = delegate { return _House("PotOfGold"); };
		_prefabs["Game/Houses/Ruins"] = delegate { return _House("Ruins"); };
		_prefabs["Game/Houses/Ministry"] = delegate { return _House("Ministry"); };
		_prefabs["Game/Houses/CloudCastle"] = delegate { return _House("CloudCastle"); };
		_prefabs["Menu/World/WorldItemList"] = _WorldItemList;
		_prefabs["Menu/World/WorldScoreBoard"] = _WorldScoreBoard;
		_prefabs["Menu/MissionItem"] = _MissionItem;
		_prefabs["Menu/Diploma/Diploma"] = _Diploma;
		_prefabs["Menu/Star"] = _Star;
		_prefabs["Menu/StarParticleDiploma"] = delegate { return _Make("StarParticleDiploma", null, typeof(ParticleSystem)); };
		_prefabs["Popup/LevelUpPopup"] = delegate { return _LevelUpPopup(typeof(LevelUpPopup)); };
		_prefabs["Popup/LastLevelUpPopup"] = delegate { return _LevelUpPopup(typeof(LastLevelUpPopup)); };
		_prefabs["Popup/FinalLevelUpPopup"] = delegate { return _LevelUpPopup(typeof(FinalLevelUpPopup)); };
	}

	// the first start's question: low or high quality
	static GameObject _QualityPopup()
	{
		GameObject root = _Make("QualityPopup", null, typeof(QualityPopup));
		_Make("LowButton", root.transform, typeof(BoxCollider), typeof(UIButton));
		_Make("HighButton", root.transform, typeof(BoxCollider), typeof(UIButton));
		return root;
	}

	// a world's house on the world select floor, with the lock that WorldRenderer breaks when the world unlocks
	static GameObject _House(string name)
	{
		GameObject root = _Make(name, null);
		_Make("Walls", root.transform, typeof(tk2dSprite));
		GameObject houseLock = _Make("Lock", root.transform, typeof(tk2dSprite));
		_Make("Body", houseLock.transform, typeof(tk2dSprite));
		GameObject chain = _Make("Chain01", houseLock.transform);
		_Make("ChainPart", chain.transform, typeof(tk2dSprite));
		_Make("ChainPart", chain.transform, typeof(tk2dSprite));
		return root;
	}

	// a world's list: its three missions and its diploma, or what unlocks it
	static GameObject _WorldItemList()
	{
		GameObject root = _Make("WorldItemList", null, typeof(WorldItemList));
		_Make("ScrollBackground", root.transform, typeof(UISprite));
		GameObject panel = _Make("ListPanel", root.transform, typeof(UIPanel));
		_Make("SubMenu", panel.transform, typeof(SubMenu), typeof(UIRelativeTable));
		return root;
	}

	static GameObject _WorldScoreBoard()
	{
		GameObject root = _Make("WorldScoreBoard", null, typeof(BoxCollider), typeof(WorldScoreBoard));
		_Make("HeightLabel", root.transform, typeof(UILabel), typeof(UIVarLabelOutput));
		return root;
	}

	static GameObject _MissionItem()
	{
		GameObject root = _Make("MissionItem", null, typeof(MissionRenderer));
		_Make("ItemName", root.transform, typeof(UILabel));
		_Make("ItemSubLine", root.transform, typeof(UILabel));
		_Make("background", root.transform, typeof(UISprite));
		_Make("backgroundMaster", root.transform, typeof(UISprite));
		_Make("IconCorrect", root.transform, typeof(UISprite), typeof(UISpriteAnimation));
		_Make("IconIncorrect", root.transform, typeof(UISprite));
		_Make("BtnSkip", root.transform, typeof(BoxCollider), typeof(UIButton));
		return root;
	}

	static GameObject _Diploma()
	{
		GameObject root = _Make("Diploma", null, typeof(DiplomaRenderer));
		_Make("Label", root.transform, typeof(UILabel));
		_Make("Stars", root.transform);
		_Make("BackgroundContainer", root.transform);
		GameObject seal = _Make("Seal", root.transform, typeof(UISprite));
		_Make("LevelCountLabel", seal.transform, typeof(UILabel));
		return root;
	}

	static GameObject _Star()
	{
		GameObject root = _Make("Star", null);
		_Make("Locked", root.transform, typeof(UISprite));
		_Make("Unlocked", root.transform, typeof(UISprite));
		root.AddComponent<Star>();
		return root;
	}

	static GameObject _LevelUpPopup(Type popupClass)
	{
		GameObject root = _Make("LevelUpPopup", null);
		foreach (string name in new string[] { "CongratulationsText", "WizardTitleLabel", "WizardTitleLabel2", "EarnedLabel", "MessageText" })
		{
			_Make(name, root.transform, typeof(UILabel));
		}
		GameObject seal = _Make("Seal", root.transform, typeof(UISprite));
		_Make("LevelCountLabel", seal.transform, typeof(UILabel));
		_Make("BackgroundContainer", _Make("Diploma", root.transform).transform);
		_Make("StarContainer", root.transform);
		_Make("SunRays", root.transform, typeof(SunRays));
		_Make("StarParticle", root.transform, typeof(ParticleSystem));
		_Make("NextButton", root.transform, typeof(BoxCollider), typeof(UIButton), typeof(UIDelegateButton));
		_Make("CoinsValueLabel", _Make("Coins", root.transform).transform, typeof(UILabel));
		_Make("LegendSilhouette", root.transform, typeof(UISprite));
		root.AddComponent(popupClass);
		return root;
	}

	#endregion

	#region The round: bricks, HUD, roof, score summary, pause (scene objects, prefabs)

	static void _RoundScene()
	{
	}

	static void _RoundPrefabs()
	{
	}

	#endregion

	#region Magic, perks and enemies (scene objects, prefabs)

	static void _MagicAndEnemyScene()
	{
	}

	static void _MagicAndEnemyPrefabs()
	{
	}

	#endregion

	#region Shop, statistics and settings (scene objects, prefabs)

	static void _ShopScene()
	{
	}

	static void _ShopPrefabs()
	{
	}

	#endregion

	#region Tutorials (scene objects, prefabs)

	static void _TutorialScene()
	{
		// the tutorial panels open here
		_Make("CenterTutorialGUI", _Scene("GUI"));
		// the HUD parts that the tutorials show as they explain them
		foreach (string name in new string[] { "Flags", "ManaMeterContainer", "BoostButtons" })
		{
			_TutorialShowMovement(_Make(name, _Scene("GUI/Top")));
		}
	}

	static void _TutorialShowMovement(GameObject go)
	{
		StateChangeMovement movement = go.AddComponent<StateChangeMovement>();
		movement.label = "Show";
		movement.states = new StatePicker[0];
		movement.instantStates = new StatePicker[0];
	}

	static void _TutorialPrefabs()
	{
		_prefabs["Game/Tutorials/TutorialPanel"] = _TutorialPanel;
		_prefabs["Game/Tutorials/TutorialWizard"] = _TutorialWizard;
		_prefabs["Game/Lightning"] = delegate { return _Make("Lightning", null, typeof(Lightning)); };
	}

	// a text bubble: the text and instructions, and "tap to continue" once it is open
	static GameObject _TutorialPanel()
	{
		GameObject root = _Make("TutorialPanel", null);
		TextBubble bubble = root.AddComponent<TextBubble>();
		bubble.backgroundMinWidth = 40f;
		bubble.backgroundMinHeight = 40f;
		_Make("Background", root.transform, typeof(UISprite)).GetComponent<UISprite>().width = 400;
		_Make("BottomItemsContainer", root.transform);
		_Make("TapToContinueLabel", root.transform, typeof(UILabel));
		bubble.textLabels = new UILabel[] { _Make("Text", root.transform).AddComponent<UILabel>(), _Make("Instructions", root.transform).AddComponent<UILabel>() };
		bubble.popinItems = new GameObject[0];
		return root;
	}

	// the master wizard: his outfit, mask, hat and staff animate together; spells start from his cast effects
	static GameObject _TutorialWizard()
	{
		GameObject root = _Make("TutorialWizard", null);
		foreach (string name in new string[] { "Outfit", "Mask", "Hat", "Staff" })
		{
			_Make(name, root.transform, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		}
		_Make("Swoosh", root.transform, typeof(tk2dSprite), typeof(tk2dSpriteAnimator)).SetActive(false);
		_Make("CastEffectsContainer", root.transform);
		root.AddComponent<TutorialWizardAnimator>();
		return root;
	}

	#endregion

	#region Leaderboards, achievements, sharing, ads (scene objects, prefabs)

	static void _SocialScene()
	{
	}

	static void _SocialPrefabs()
	{
	}

	#endregion

	#region Helpers

	/// <summary>An object the scene already holds, by name or path.</summary>
	static Transform _Scene(string path)
	{
		return GameObject.Find(path).transform;
	}

	static GameObject _Make(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
		}
		foreach (Type type in components)
		{
			go.AddComponent(type);
		}
		return go;
	}

	static GameObject _Button(string name, Transform parent, string eventName)
	{
		GameObject button = _Make(name, parent, typeof(BoxCollider), typeof(UIButton));
		button.AddComponent<UIEventButton>().eventPicker.selected = eventName;
		return button;
	}

	static GameObject _PopupButton(string name, Transform parent, string popupName)
	{
		GameObject button = _Make(name, parent, typeof(BoxCollider), typeof(UIButton));
		UIButtonPopupOpen open = button.AddComponent<UIButtonPopupOpen>();
		open.popupPicker = new PopupPicker();
		open.popupPicker.selected = popupName;
		return button;
	}

	#endregion
}
