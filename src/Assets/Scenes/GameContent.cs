/*
 * Builds the game's scenes and prefabs out of plain GameObjects, components and inspector field
 * values instead of asset files. LoadScene switches on the scene name to a builder. The "Game"
 * builder makes the core hierarchy first and then runs section builders that reach back into it by
 * GameObject.Find paths, so every object they look for must already exist. LoadPrefab fills a
 * dictionary from path to builder delegate on its first call, then looks paths up in it and hands
 * the found builder to Engine.BuildAsset. _Make, _Button, _PopupButton and _Movement do the
 * repeated naming, parenting, component adding and picker filling.
 */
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

	/// <summary>
	/// A name that matches neither case only logs an error. Nothing is built and no exception
	/// leaves the method, so the caller gets an empty scene rather than a failure.
	/// </summary>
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

	/// <summary>
	/// Both top-level objects are made at the scene root. The Preloader component receives the UI
	/// root and the two children it draws into through its fields, not by lookup.
	/// </summary>
	static void _BuildPreloader()
	{
		GameObject root = _Make("PreloaderUI", null);
		Preloader preloader = _Make("Preloader", null).AddComponent<Preloader>();
		preloader.nguiRoot = root;
		preloader.label = _Make("Label", root.transform).AddComponent<UILabel>();
		preloader.fill = _Make("Fill", root.transform).AddComponent<UISprite>();
	}

	/// <summary>
	/// The order of steps matters. The scene builders called at the end find "GUI", "GUI/Top",
	/// "GUI/WorldSelect/...", "GameWorld", "BrickManager" and the camera paths by name, so each of
	/// those must be made here first. Moving a _...Scene call above the object it looks up makes
	/// _Scene throw.
	/// </summary>
	static void _BuildGame()
	{
		GameObject cameraContainer = _Make("CameraContainer", null);
		GameObject mainCamera = _Make("Main Camera", cameraContainer.transform);
		// Unity's Camera.main finds a camera by the "MainCamera" tag, so this is the camera that
		// lookup returns.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>().orthographicSize = 20f;
		ZoomCamera zoomCamera = mainCamera.AddComponent<ZoomCamera>();
		zoomCamera.mirrorCameras = new Camera[0];

		GameObject gui = _Make("GUI", null);
		// GuiCamera sits under "GUI", while TopGUICamera is made at the scene root with no parent.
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
		// With its centre at y 7.1 and height 1, the box's top face is at y 7.6 and its bottom at
		// 6.6 in the floor's space. Its width of 12 spans x from -6 to 6, and its depth of 2 gives
		// it thickness along z.
		BoxCollider ground = floor.AddComponent<BoxCollider>();
		ground.center = new Vector3(0f, 7.1f, 0f);
		ground.size = new Vector3(12f, 1f, 2f);
		// LayerMask.NameToLayer returns -1 when no layer of that name is defined. The same
		// "Physical" lookup is used for bricks and their blocks, roofs, mini bases, the plant and
		// the bird, so all of them share the floor's layer.
		floor.layer = LayerMask.NameToLayer("Physical");
		_Make("Top", gui.transform);
		_Make("Center", gui.transform);

		// The world select container, its two lists and the buttons carry the "WorldSelect" tag.
		// _WorldSelectScene and _ShopScene find them by the path "GUI/WorldSelect/<name>", so
		// these names are what those lookups depend on.
		GameObject worldSelect = _Make("WorldSelect", gui.transform);
		GameObject worldItemLists = _Make("WorldItemListContainer", worldSelect.transform, typeof(WorldItemListContainer));
		worldItemLists.tag = "WorldSelect";
		_Make("Container", worldItemLists.transform);
		GameObject scoreBoards = _Make("ScoreBoardContainer", worldSelect.transform, typeof(WorldScoreBoardContainer));
		scoreBoards.tag = "WorldSelect";
		_Make("Container", scoreBoards.transform);
		// StartButton raises GameEvent.START_WORLD through its UIEventButton. ShopButton opens the
		// popup named "Menu", not one named after the shop.
		_Button("StartButton", worldSelect.transform, GameEvent.START_WORLD).tag = "WorldSelect";
		_PopupButton("ShopButton", worldSelect.transform, "Menu").tag = "WorldSelect";
		_Make("SettingButtons", worldSelect.transform).tag = "WorldSelect";

		BrickManager brickManager = _Make("BrickManager", null).AddComponent<BrickManager>();
		// BrickManager gets one prefab per row of _BRICK_SHAPES. objectPrefabs therefore has seven
		// entries, indexed 0 to 6 in the row order I, O, T, S, Z, J, L.
		brickManager.objectPrefabs = new GameObject[_BRICK_SHAPES.Length];
		for (int i = 0; i < _BRICK_SHAPES.Length; i++)
		{
			// The index is copied into a variable declared inside the loop body, so each delegate
			// captures its own copy. A C# for loop shares one index variable across iterations, so
			// capturing i directly would leave every delegate reading its final value, 7.
			int brickNr = i;
			brickManager.objectPrefabs[i] = Engine.BuildAsset(delegate { return _Brick(brickNr); });
		}
		// The camera, the input manager and, in _MagicAndEnemyScene, the perk buttons and the
		// wizard's positioner all get this same BrickManager instance through their fields.
		zoomCamera.brickManager = brickManager;

		GameObject gameFlow = _Make("GameFlow", null);
		InputManager inputManager = _Make("InputManager", null).AddComponent<InputManager>();
		inputManager.brickManager = brickManager;
		// GameFlow lives on its own "GameFlow" object and is handed to the input manager as its
		// gameLogic.
		inputManager.gameLogic = gameFlow.AddComponent<GameFlow>();
		_Make("TouchControlManager", null, typeof(TouchControlManager));
		_Make("PhysicsManager", null).AddComponent<PhysicsManager>().brickPhysicsMaterial = new PhysicMaterial();

		_WorldSelectScene();
		_RoundScene();
		_MagicAndEnemyScene();
		_ShopScene();
		_TutorialScene();
		_SocialScene();
		_ShareScene();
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

	/// <summary>
	/// Builds brick prefab number brickNr: a root with physics and sprite components and a Brick
	/// holding brickNr, plus a "Collider" child with one BoxCollider block per cell. A shape row
	/// holds x, y pairs, so i steps by 2 and block n reads elements 2n and 2n+1. For brickNr 1 (O)
	/// that places Block0 at (-0.5, -0.5) and Block3 at (0.5, 0.5). A brickNr outside 0 to 6 throws
	/// IndexOutOfRangeException at the row lookup.
	/// </summary>
	static GameObject _Brick(int brickNr)
	{
		GameObject root = _Make("Brick" + brickNr, null, typeof(Rigidbody), typeof(BrickCollider), typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		root.AddComponent<Brick>().brickNr = brickNr;
		root.layer = LayerMask.NameToLayer("Physical");
		GameObject colliders = _Make("Collider", root.transform);
		float[] cells = _BRICK_SHAPES[brickNr];
		for (int i = 0; i < cells.Length; i += 2)
		{
			GameObject cell = _Make("Block" + (i / 2), colliders.transform, typeof(BoxCollider), typeof(tk2dSprite));
			cell.transform.localPosition = new Vector3(cells[i], cells[i + 1], 0f);
			// Each block copies the root's layer. A new GameObject starts on the default layer, so
			// without this the blocks would not be on "Physical" like their brick.
			cell.layer = root.layer;
		}
		return root;
	}

	#endregion

	#region Prefabs

	/// <summary>
	/// Null until the first LoadPrefab call, which creates it and runs every registration method.
	/// Keys are prefab paths and values are builders that make a new hierarchy when invoked.
	/// Registrations assign through the indexer, so a later one with the same key would replace an
	/// earlier one rather than throw.
	/// </summary>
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

	/// <summary>
	/// Built like _MessagePanel, with the root named "StartMessagePanel" and the two labels under
	/// "Content" wired into the DriftingMessagePanel's fields.
	/// </summary>
	static GameObject _StartMessagePanel()
	{
		GameObject root = _Make("StartMessagePanel", null);
		DriftingMessagePanel panel = root.AddComponent<DriftingMessagePanel>();
		panel.content = _Make("Content", root.transform);
		panel.message1Label = _Make("Message1", panel.content.transform).AddComponent<UILabel>();
		panel.message2Label = _Make("Message2", panel.content.transform).AddComponent<UILabel>();
		return root;
	}

	/// <summary>
	/// The parts nest one inside the next, so the layer popups are placed on sits at
	/// "PopupCamera/Anchor/Panel/PopupLayer" below the root.
	/// </summary>
	static GameObject _PopupUI()
	{
		GameObject root = _Make("PopupUI", null);
		GameObject popupCamera = _Make("PopupCamera", root.transform, typeof(Camera), typeof(UICamera));
		GameObject anchor = _Make("Anchor", popupCamera.transform, typeof(UIAnchor));
		GameObject panel = _Make("Panel", anchor.transform, typeof(UIPanel));
		_Make("PopupLayer", panel.transform);
		return root;
	}

	/// <summary>
	/// On the first call the dictionary is created and filled by all eight registration methods in
	/// the order shown. Every later call only looks the path up. An unknown path returns null
	/// without logging, so callers have to check the result. A known path hands its builder to
	/// Engine.BuildAsset and returns whatever that gives back.
	/// </summary>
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
			_SharePrefabs();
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

	/// <summary>
	/// Needs StartButton, ShopButton, SettingButtons, ScoreBoardContainer and
	/// WorldItemListContainer, which _BuildGame makes under GUI/WorldSelect. Each menu object
	/// starts 1000 units below its parent at _HIDDEN and gets three movements. "Show" and
	/// "ShowDelayed" both go to (0, 0), the second after 0.5 seconds. "Hide" returns the object to
	/// (0, -1000) and lists the states START and INTRO.
	/// </summary>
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
		// The lists differ from the menu objects: their "Show" lists MAIN and MISSION_UPDATE, and
		// they have no delayed show.
		lists.transform.localPosition = _HIDDEN;
		_Movement(lists, "Show", Vector2.zero, 0f, "MAIN", "MISSION_UPDATE");
		_Movement(lists, "Hide", _HIDDEN, 0f, "START", "INTRO");

		// Navigation and pagination are new children of GUI/WorldSelect, made here rather than in
		// _BuildGame. Their Prev and Next buttons get "Show" and "Hide" movements that list no
		// states.
		GameObject navigation = _Make("WorldNavigation", _Scene("GUI/WorldSelect"), typeof(WorldNavigation));
		foreach (string name in new string[] { "PrevButton", "NextButton" })
		{
			GameObject button = _Make(name, navigation.transform, typeof(BoxCollider), typeof(UIButton));
			_Movement(button, "Show", Vector2.zero, 0f);
			_Movement(button, "Hide", _HIDDEN, 0f);
		}
		GameObject pagination = _Make("WorldPagination", _Scene("GUI/WorldSelect"), typeof(UIWorldPagination));
		// Six indicators 20 units apart, at local x 0, 20, 40, 60, 80 and 100.
		for (int i = 0; i < 6; i++)
		{
			_Make("PageIndicatorWhite", pagination.transform).transform.localPosition = new Vector3(i * 20f, 0f, 0f);
		}

		// the banner that slides in when a mission is completed
		GameObject notification = _Make("AchievementNotification", _Scene("GUI/Top"), typeof(AchievementNotification));
		// The banner sits under "GUI/Top" from _BuildGame and holds a label and an animated flash
		// sprite.
		_Make("Label", notification.transform, typeof(UILabel));
		_Make("Flash", notification.transform, typeof(UISprite), typeof(UISpriteAnimation));
	}

	/// <summary>
	/// Each call adds one more StateChangeMovement, so an object can carry several, told apart by
	/// label. Every movement lasts 0.5 seconds, and each state name becomes its own StatePicker.
	/// With no names passed, params gives an empty array, so states ends up empty rather than null,
	/// just like instantStates.
	/// </summary>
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
		// Houses, dividers and level-up popups use anonymous delegates, so one builder serves
		// several paths with its name or type argument fixed.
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
		// the world's title, the text of a world with no missions left, and the locked or unlocked world's text
		_prefabs["Menu/Dividers/RedLargeDivider"] = delegate { return _LabelItem("RedLargeDivider", typeof(WorldTitleRenderer)); };
		_prefabs["Menu/Text/TextItem"] = delegate { return _LabelItem("TextItem", typeof(TextItemRenderer)); };
		_prefabs["Menu/Text/ColoredTextItem"] = delegate { return _LabelItem("ColoredTextItem", typeof(ColoredTextItemRenderer)); };
		_prefabs["Menu/StarParticleDiploma"] = delegate { return _Make("StarParticleDiploma", null, typeof(ParticleSystem)); };
		// The three level-up popups share one layout and differ only in the component type that
		// _LevelUpPopup adds last.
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
		// The lock holds a body and one chain "Chain01" with two children, both named "ChainPart".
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
		// Star is added only after its "Locked" and "Unlocked" children exist. Unity runs a
		// component's Awake inside AddComponent on an active object, so anything Star looks up
		// there is already in place.
		root.AddComponent<Star>();
		return root;
	}

	/// <summary>
	/// Builds the shared level-up layout: labels, seal, diploma background, star container, rays,
	/// particles, next button, coins and silhouette. popupClass is added last, for the same reason
	/// as Star's component. It must be a Component type, or AddComponent fails.
	/// </summary>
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

	/// <summary>
	/// The Checkpoint goes under "GameWorld". The HUD is made here under "GUI" only to hold the
	/// pause button.
	/// </summary>
	static void _RoundScene()
	{
		// the checkpoint line and its diamonds, moved up to the next checkpoint height
		_Make("Checkpoint", _Scene("GameWorld"), typeof(Checkpoint));
		// the in-round HUD's pause button: it opens the "Pause" popup while the round runs
		UIButtonPopupOpen pause = _PopupButton("PauseButton", _Make("HUD", _Scene("GUI")).transform, "Pause").GetComponent<UIButtonPopupOpen>();
		pause.onlyInState = true;
		pause.statePicker = new StatePicker();
		pause.statePicker.selected = "GAME";
		pause.onlyAsFirstPopup = true;
	}

	static void _RoundPrefabs()
	{
		_prefabs["GUI/DriftingMessagePanel"] = delegate { return _MessagePanel("DriftingMessagePanel"); };
		_prefabs["GUI/CheckpointMessagePanel"] = _CheckpointMessagePanel;
		_prefabs["Game/CheckpointDiamond"] = delegate { return _Make("CheckpointDiamond", null, typeof(tk2dSprite)); };
		// the sun rays behind the third checkpoint: turning rays, each a gradient on a quad
		_prefabs["Game/SunRays"] = delegate { return _Make("SunRays", null, typeof(SunRays)); };
		_prefabs["Game/SunRay"] = delegate { return _Make("SunRay", null, typeof(MeshFilter), typeof(RotationTween), typeof(SunRayGradient)); };
		_prefabs["GUI/BaskMessage"] = _BaskMessage;
		// a coin of a placed brick: it rises, and its tween's end removes it
		_prefabs["Game/Coin"] = delegate { return _Make("Coin", null, typeof(Coin)); };
		_prefabs["Popup/PausePopup"] = _PausePopup;
		// Each roof gets its own key "Game/Roofs/<name>". Copying roof into name gives each
		// delegate its own string to pass to _Roof.
		foreach (string roof in new string[] { "RoofPointyRed", "RoofCastle", "RoofMinistry", "RoofRuins", "RoofPotOfGold", "RoofCloudCastle" })
		{
			string name = roof;
			_prefabs["Game/Roofs/" + name] = delegate { return _Roof(name); };
		}
	}

	static GameObject _MessagePanel(string name)
	{
		GameObject root = _Make(name, null);
		DriftingMessagePanel panel = root.AddComponent<DriftingMessagePanel>();
		panel.content = _Make("Content", root.transform);
		panel.message1Label = _Make("Message1", panel.content.transform).AddComponent<UILabel>();
		panel.message2Label = _Make("Message2", panel.content.transform).AddComponent<UILabel>();
		return root;
	}

	// "TOWER LEVEL ONE!" with the checkpoint's coin reward counting up
	static GameObject _CheckpointMessagePanel()
	{
		// Extends a plain message panel. The coin generator goes under the "Content" child that
		// _MessagePanel made, found with Transform.Find, and carries both CheckpointCoinGenerator
		// and a UILabel on the same object.
		GameObject root = _MessagePanel("CheckpointMessagePanel");
		_Make("CoinGenerator", root.transform.Find("Content"), typeof(CheckpointCoinGenerator), typeof(UILabel));
		return root;
	}

	// the score summary: the coins earned, the height counting up and the button on to the next screen
	static GameObject _BaskMessage()
	{
		GameObject root = _Make("BaskMessage", null);
		GameObject content = _Make("Content", root.transform);
		_Make("CoinsEarnedLabel", content.transform, typeof(UILabel));
		_Make("TowerHeightLabel", content.transform, typeof(UILabel));
		_Make("StarParticle", content.transform, typeof(ParticleSystem));
		// The next and share buttons raise GameEvent.NEXT and MenuEvent.SHARE_REQUEST through the
		// UIEventButton that _Button adds.
		_Button("BtnNext", content.transform, GameEvent.NEXT);
		_Button("BtnShare", content.transform, MenuEvent.SHARE_REQUEST);
		return root;
	}

	// the pause popup: the world's missions in a table on a scroll, and resume, restart and quit
	static GameObject _PausePopup()
	{
		GameObject root = _Make("PausePopup", null, typeof(Pause));
		_Make("ScrollBackground", root.transform, typeof(UISprite));
		_Make("Table", root.transform, typeof(UIRelativeTable), typeof(SubMenu));
		_Button("BtnResume", root.transform, GameEvent.BACK);
		// Restart and quit set promptToConfirm; resume does not. Resume raises GameEvent.BACK, the
		// same event as the other popups' back buttons.
		_Button("BtnRestart", root.transform, GameEvent.REQUEST_RESTART).GetComponent<UIEventButton>().promptToConfirm = true;
		_Button("BtnQuit", root.transform, GameEvent.REQUEST_QUIT).GetComponent<UIEventButton>().promptToConfirm = true;
		return root;
	}

	// the house's roof falls as the last brick: its box colliders take the first hit, its body rests on the tower
	static GameObject _Roof(string name)
	{
		// brickNr -1 is not an index into _BRICK_SHAPES, whose rows run from 0 to 6. The thin box
		// is 0.5 high with its centre at y -0.75, so it spans y -1 to -0.5. That is the bottom
		// quarter of the body box, which is 2 high, centred on the root and spans y -1 to 1. Both
		// boxes are 4 wide.
		GameObject root = _Make(name, null, typeof(Rigidbody));
		root.AddComponent<Roof>().brickNr = -1;
		root.AddComponent<BrickCollider>();
		root.layer = LayerMask.NameToLayer("Physical");
		GameObject boxColliders = _Make("BoxColliders", root.transform, typeof(BoxCollider));
		boxColliders.GetComponent<BoxCollider>().size = new Vector3(4f, 0.5f, 1f);
		boxColliders.transform.localPosition = new Vector3(0f, -0.75f, 0f);
		GameObject body = _Make("Collider", root.transform, typeof(BoxCollider), typeof(tk2dSprite));
		body.GetComponent<BoxCollider>().size = new Vector3(4f, 2f, 1f);
		// The two collider children copy the root's "Physical" layer, since new objects start on
		// the default layer.
		boxColliders.layer = root.layer;
		body.layer = root.layer;
		return root;
	}

	#endregion

	#region Magic, perks and enemies (scene objects, prefabs)

	/// <summary>
	/// Needs "GUI", "GameWorld" and "BrickManager" from _BuildGame. The perk buttons and a newly
	/// made wizard's positioner receive that BrickManager.
	/// </summary>
	static void _MagicAndEnemyScene()
	{
		Transform gui = _Scene("GUI");
		BrickManager brickManager = _Scene("BrickManager").GetComponent<BrickManager>();

		// PowerUpManager puts a picked power-up's button here
		_Make("PowerupButtons", gui);

		// the mana meter: UIManaMeter hands Mana to its ManaMeterController, which flashes on USE_DEPLETED_MANA
		GameObject manaMeter = _Make("ManaMeterContainer", gui, typeof(UIManaMeter));
		GameObject meter = _Make("ManaMeter", manaMeter.transform, typeof(ManaMeterController));
		GameObject mask = _Make("ManaMask", meter.transform);
		// ManaFillContainer ends up at "ManaMask/ManaLevel/ManaFillContainer" below the meter,
		// with the label beside ManaLevel inside the mask.
		_Make("ManaFillContainer", _Make("ManaLevel", mask.transform).transform);
		_Make("ManaLabel", mask.transform, typeof(UILabel));
		_Make("BackgroundActive", meter.transform, typeof(UISprite));
		_Make("BackgroundDepleted", meter.transform, typeof(UISprite));

		// the perk buttons: undo the last placed brick, block a running enemy; each costs one Mana
		GameObject boostButtons = _Make("BoostButtons", gui);
		_PerkButton("UndoButton", boostButtons.transform, typeof(UndoPerk), brickManager);
		_PerkButton("EnemyBlockerButton", boostButtons.transform, typeof(EnemyBlockerPerk), brickManager);

		// the wizard floating beside the tower, and the container its casts start from
		GameObject wizard = GameObject.Find("CharacterContainer");
		// GameObject.Find sees only active objects. When an active CharacterContainer already
		// exists, its parts, positioner and animator are not added here. The cast effects
		// component and its container are added in both cases.
		if (wizard == null)
		{
			wizard = _Make("CharacterContainer", _Scene("GameWorld"));
			foreach (string part in new string[] { "Hat", "Mask", "Outfit", "Staff", "Swoosh" })
			{
				_Make(part, wizard.transform, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
			}
			wizard.AddComponent<FloatingCharacterPositioner>().brickManager = brickManager;
			wizard.AddComponent<CharacterAnimator>();
		}
		wizard.AddComponent<CharacterCastEffects>();
		_Make("Rays", _Make("CastEffectsContainer", wizard.transform).transform);
	}

	/// <summary>
	/// perkType must derive from Perk, or the cast throws InvalidCastException after the component
	/// has already been added. The perk gets the shared BrickManager and the "Mana" variable name.
	/// The UIStackablePerkButton added after it points at that same perk.
	/// </summary>
	static void _PerkButton(string name, Transform parent, Type perkType, BrickManager brickManager)
	{
		GameObject button = _Make(name, parent, typeof(BoxCollider), typeof(UIButton));
		_Make("Background", button.transform, typeof(UISprite));
		Perk perk = (Perk)button.AddComponent(perkType);
		perk.brickManager = brickManager;
		perk.varPicker.selected = "Mana";
		button.AddComponent<UIStackablePerkButton>().perk = perk;
	}

	static void _MagicAndEnemyPrefabs()
	{
		_prefabs["Game/Powerups/FloatingPowerUp"] = _FloatingPowerUp;
		_prefabs["Game/PowerupTrailParticle"] = delegate { return _Make("PowerupTrailParticle", null, typeof(PowerupTrailParticle)); };
		_prefabs["GUI/PowerUps/StabilizeButton"] = delegate { return _PowerUpButton("StabilizeButton"); };
		_prefabs["GUI/PowerUps/GoldenBricksButton"] = delegate { return _PowerUpButton("GoldenBricksButton"); };
		_prefabs["GUI/PowerUps/MiniBaseButton"] = delegate { return _PowerUpButton("MiniBaseButton"); };
		_prefabs["GUI/PowerUps/LongBricksButton"] = delegate { return _PowerUpButton("LongBricksButton"); };
		_prefabs["GUI/ManaFill"] = delegate { return _Make("ManaFill", null, typeof(UISprite)); };
		_prefabs["GUI/GoldenMultiplier"] = _GoldenMultiplier;
		_prefabs["Game/Lightning"] = _Lightning;
		// Registers three keys, "Game/Powerups/MiniBases/MiniBaseLevel1" to "MiniBaseLevel3". name
		// is declared inside the loop body, so each delegate keeps its own level's name, whereas
		// capturing level itself would give 4 in every delegate.
		for (int level = 1; level <= 3; level++)
		{
			string name = "MiniBaseLevel" + level;
			_prefabs["Game/Powerups/MiniBases/" + name] = delegate { return _MiniBase(name); };
		}
		_prefabs["Game/Powerups/MiniBasePlant"] = _MiniBasePlant;

		// Each event's third argument equals the name of an enemy prefab registered below. For
		// example, IceAge's picker is set to "EnemyIce", the name of the key
		// "Game/Enemy/EnemyIce", which is built with EnemyIceController.
		_prefabs["Game/InGameEvents/SpeedUp"] = delegate { return _InGameEvent("SpeedUp", typeof(SpeedUp), "EnemySpeedUp"); };
		_prefabs["Game/InGameEvents/IceAge"] = delegate { return _InGameEvent("IceAge", typeof(IceAge), "EnemyIce"); };
		_prefabs["Game/InGameEvents/Obstacle"] = delegate { return _InGameEvent("Obstacle", typeof(Obstacle), "EnemyObstacle"); };
		_prefabs["Game/InGameEvents/InvisibleBrick"] = delegate { return _InGameEvent("InvisibleBrick", typeof(InvisibleBrick), "EnemyInvisible"); };
		_prefabs["Game/InGameEvents/LargeBrick"] = delegate { return _InGameEvent("LargeBrick", typeof(LargeBrick), "EnemyLarge"); };
		_prefabs["Game/Enemy/EnemySpeedUp"] = delegate { return _Enemy("EnemySpeedUp", typeof(EnemySpeedUpController)); };
		_prefabs["Game/Enemy/EnemyIce"] = delegate { return _Enemy("EnemyIce", typeof(EnemyIceController)); };
		_prefabs["Game/Enemy/EnemyObstacle"] = delegate { return _Enemy("EnemyObstacle", typeof(EnemyObstacleController)); };
		_prefabs["Game/Enemy/EnemyInvisible"] = delegate { return _Enemy("EnemyInvisible", typeof(EnemyInvisibleController)); };
		_prefabs["Game/Enemy/EnemyLarge"] = delegate { return _Enemy("EnemyLarge", typeof(EnemyLargeController)); };
		_prefabs["Game/Enemy/Bird"] = _Bird;
		_prefabs["GUI/TextBubbleEnemy"] = _TextBubbleEnemy;
	}

	// the power-up that floats across the screen until it is tapped
	static GameObject _FloatingPowerUp()
	{
		// The tap target is a 3 by 3 box around the root. The sun, ring and circle sprites are
		// handed to FloatingPowerUp through its fields.
		GameObject root = _Make("FloatingPowerUp", null, typeof(BoxCollider));
		root.GetComponent<BoxCollider>().size = new Vector3(3f, 3f, 1f);
		FloatingPowerUp floating = root.AddComponent<FloatingPowerUp>();
		floating.graphicSun = _Make("Sun", root.transform, typeof(tk2dSprite));
		floating.graphicRing = _Make("Ring", root.transform, typeof(tk2dSprite));
		floating.graphicCircle = _Make("Circle", root.transform, typeof(tk2dSprite));
		return root;
	}

	// a picked power-up's button: a release casts it
	static GameObject _PowerUpButton(string name)
	{
		GameObject button = _Make(name, null, typeof(BoxCollider), typeof(UIButton), typeof(UIDelegateButton));
		_Make("Background", button.transform, typeof(UISprite));
		return button;
	}

	static GameObject _GoldenMultiplier()
	{
		GameObject root = _Make("GoldenMultiplier", null, typeof(GoldenMultiplier));
		_Make("Label", root.transform, typeof(UILabel));
		return root;
	}

	// the bolt between a caster and its target; an enemy's cast keeps the prefab's segments and widths
	static GameObject _Lightning()
	{
		Lightning lightning = _Make("Lightning", null).AddComponent<Lightning>();
		lightning.segments = 10;
		lightning.range = 0.6f;
		lightning.startWidth = 0.2f;
		lightning.endWidth = 0.8f;
		return lightning.gameObject;
	}

	// the tower piece: a platform beside the tower
	static GameObject _MiniBase(string name)
	{
		// Each level is a Platform with a 4 by 1 by 2 box on the "Physical" layer.
		GameObject root = _Make(name, null, typeof(MiniBaseController), typeof(Platform), typeof(PlatformCollider), typeof(BoxCollider));
		root.GetComponent<BoxCollider>().size = new Vector3(4f, 1f, 2f);
		root.layer = LayerMask.NameToLayer("Physical");
		return root;
	}

	// the tower piece's top at the last level: it grows up its vine from the platform and widens; bricks rest on it
	static GameObject _MiniBasePlant()
	{
		// The plant's box is 6 wide, 2 wider than a mini base's 4, and has left, right and tiled
		// centre sprites.
		GameObject root = _Make("MiniBasePlant", null, typeof(BoxCollider));
		root.GetComponent<BoxCollider>().size = new Vector3(6f, 1f, 2f);
		root.layer = LayerMask.NameToLayer("Physical");
		_Make("Left", root.transform, typeof(tk2dSprite));
		_Make("Right", root.transform, typeof(tk2dSprite));
		_Make("Center", root.transform, typeof(tk2dTiledSprite));
		return root;
	}

	static GameObject _InGameEvent(string name, Type eventType, string enemyId)
	{
		// eventType must derive from InGameEvent, or the cast after AddComponent throws
		// InvalidCastException.
		GameObject root = _Make(name, null);
		((InGameEvent)root.AddComponent(eventType)).varPicker.selected = enemyId;
		return root;
	}

	// an enemy wizard: its clips are made up by the animator stand-in (no art), the cast clip raises its event halfway
	static GameObject _Enemy(string name, Type controllerType)
	{
		GameObject root = _Make(name, null, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		root.AddComponent(controllerType);
		_Make("CastEffect", root.transform, typeof(tk2dSprite));
		return root;
	}

	static GameObject _Bird()
	{
		// The bird is a physical body like a brick, with a Rigidbody and a BoxCollider on
		// "Physical".
		GameObject root = _Make("Bird", null, typeof(Rigidbody), typeof(BoxCollider), typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(BirdController));
		root.layer = LayerMask.NameToLayer("Physical");
		_Make("SweatDrops", root.transform, typeof(tk2dSprite));
		return root;
	}

	// the bubble an enemy introduces itself with
	static GameObject _TextBubbleEnemy()
	{
		// The bubble gets one text label, "Text", and an empty pop-in list. An ObjectFollower sits
		// on the same root.
		GameObject root = _Make("TextBubbleEnemy", null, typeof(ObjectFollower));
		TextBubble bubble = root.AddComponent<TextBubble>();
		_Make("Background", root.transform, typeof(UISprite));
		_Make("BottomItemsContainer", root.transform);
		bubble.titleLabel = _Make("Title", root.transform).AddComponent<UILabel>();
		bubble.textLabels = new UILabel[] { _Make("Text", root.transform).AddComponent<UILabel>() };
		bubble.popinItems = new GameObject[0];
		return root;
	}

	#endregion

	#region Shop, statistics and settings (scene objects, prefabs)

	/// <summary>
	/// Needs "GUI" and "GUI/WorldSelect/SettingButtons" from _BuildGame. The curtain starts at y
	/// 1200; "Show" moves it to y 0 and "Hide" back to 1200. ModalCurtainPopup is added after both
	/// movements exist.
	/// </summary>
	static void _ShopScene()
	{
		// the curtain that BasePopups close before they show and after they hide: "Show" covers the screen, "Hide" leaves it
		GameObject curtain = _Make("ModalCurtainPopup", _Scene("GUI"));
		curtain.transform.localPosition = new Vector3(0f, 1200f, 0f);
		_Movement(curtain, "Show", Vector2.zero, 0f);
		_Movement(curtain, "Hide", new Vector2(0f, 1200f), 0f);
		curtain.AddComponent<ModalCurtainPopup>();

		// the settings on the world select menu: the statistics popup, music and sound on or off
		Transform settings = _Scene("GUI/WorldSelect/SettingButtons");
		_PopupButton("StatisticsButton", settings, "Statistics");
		// The toggles' variable names come from AudioManager.MUSIC_ON and AudioManager.SFX_ON, so
		// changing those constants changes the names these pickers select.
		_Make("MusicButton", settings, typeof(BoxCollider), typeof(UIToggleButton)).AddComponent<UIVarToggleButton>().varPicker.selected = AudioManager.MUSIC_ON;
		_Make("SoundButton", settings, typeof(BoxCollider), typeof(UIToggleButton)).AddComponent<UIVarToggleButton>().varPicker.selected = AudioManager.SFX_ON;
	}

	static void _ShopPrefabs()
	{
		_prefabs["Popup/PromptPopup"] = _PromptPopup;
		_prefabs["Popup/ShopPopup"] = _ShopPopup;
		_prefabs["Popup/StatisticsPopup"] = delegate { return _BackPopup("StatisticsPopup", typeof(StatisticsPopup)); };
		_prefabs["Popup/LanguageSelectPopup"] = _LanguageSelectPopup;
		_prefabs["Menu/SubMenuWithScrollbar"] = _SubMenuWithScrollbar;
		// Registers "Menu/Dividers/RedDivider", "GreenDivider" and "BlueDivider". name is declared
		// in the loop body, so each delegate keeps its own.
		foreach (string color in new string[] { "Red", "Green", "Blue" })
		{
			string name = color + "Divider";
			_prefabs["Menu/Dividers/" + name] = delegate { return _LabelItem(name, typeof(DividerRenderer)); };
		}
		_prefabs["Menu/Language/ShopItemLanguage"] = delegate { return _SettingsRow("ShopItemLanguage", "LanguageButton", typeof(OpenLanguagePopupButton)); };
		_prefabs["Menu/Settings/ShopItemQuality"] = _QualityRow;
		_prefabs["Menu/DranoTro/ShopItemFacebook"] = delegate { return _WebPageRow("ShopItemFacebook", "FacebookButton", typeof(SocialMediaSupportButton), "LikedOnFacebook"); };
		_prefabs["Menu/DranoTro/ShopItemTwitter"] = delegate { return _WebPageRow("ShopItemTwitter", "TwitterButton", typeof(SocialMediaSupportButton), "FollowedOnTwitter"); };
		_prefabs["Menu/DranoTro/ShopItemRateUs"] = delegate { return _WebPageRow("ShopItemRateUs", "RateUsButton", typeof(RateUsButton), "RateUs"); };
		_prefabs["Menu/DranoTro/ShopItemGameCenter"] = delegate { return _SettingsRow("ShopItemGameCenter", "GameCenterButton", typeof(OpenGameCenterButton)); };
		_prefabs["Menu/Statistics/StatisticsItem"] = _StatisticsRow;
		_prefabs["Menu/Statistics/ShopItemReset"] = _ResetRow;
		_prefabs["Menu/Shop/ShopListRenderer"] = _ShopList;
		_prefabs["Menu/Shop/ShopSpacer"] = delegate { return _Make("ShopSpacer", null); };
		// The last argument is the number of upgrade marks: 3 for ordinary upgrades, 6 for the
		// mana upgrade, and 0 for a selectable item, which gets a single "Level" mark instead.
		_prefabs["Menu/Shop/ShopListItemUpgradable"] = delegate { return _ShopListItem("ShopListItemUpgradable", typeof(UpgradableShopListItemRenderer), 3); };
		_prefabs["Menu/Shop/ShopListItemUpgradableMana"] = delegate { return _ShopListItem("ShopListItemUpgradableMana", typeof(UpgradableShopListItemRenderer), 6); };
		_prefabs["Menu/Shop/ShopListItemSelectable"] = delegate { return _ShopListItem("ShopListItemSelectable", typeof(SelectableShopListItemRenderer), 0); };
		// the wizard's clothes and staffs (Game/Wizard/<Part>s/<Part><Look>AnimationCollection): animation collections without art
		_WizardLooks("Outfit", "Default Female Dutch Pro Leprechaun Smoking Legendary");
		_WizardLooks("Hat", "PointyOrange Female Dutch Pro Leprechaun Smoking Graduation Legendary");
		_WizardLooks("Mask", "Default Female Dutch Pro Leprechaun Smoking Legendary");
		_WizardLooks("Staff", "Default Magician EyeOfTheFrog Ivory CandyCane OfTheFlash Large Tiny BlindMansStick Feathered");
	}

	/// <summary>
	/// Splits looks on single spaces and registers one key per look. For example, part "Hat" with
	/// look "PointyOrange" gives "Game/Wizard/Hats/HatPointyOrangeAnimationCollection". Each
	/// delegate keeps its own name, since name is declared inside the loop.
	/// </summary>
	static void _WizardLooks(string part, string looks)
	{
		foreach (string look in looks.Split(' '))
		{
			string name = part + look + "AnimationCollection";
			_prefabs["Game/Wizard/" + part + "s/" + name] = delegate { return _Make(name, null, typeof(tk2dSpriteAnimation)); };
		}
	}

	// a popup closed by its back button
	static GameObject _BackPopup(string name, Type popup)
	{
		// The popup component goes on the root before the back button is made. The button raises
		// GameEvent.BACK.
		GameObject root = _Make(name, null, popup);
		_Button("BtnBack", root.transform, GameEvent.BACK);
		return root;
	}

	static GameObject _LanguageSelectPopup()
	{
		GameObject root = _BackPopup("LanguageSelectPopup", typeof(LanguageSelectPopup));
		// Seven buttons, named ButtonNL through ButtonES in the order listed.
		foreach (string language in new string[] { "NL", "EN", "FR", "DE", "PT", "IT", "ES" })
		{
			_Make("Button" + language, root.transform, typeof(BoxCollider), typeof(UIButton), typeof(UIDelegateButton));
		}
		return root;
	}

	static GameObject _SubMenuWithScrollbar()
	{
		GameObject root = _Make("SubMenuWithScrollbar", null, typeof(UIScrollView));
		_Make("Table", root.transform, typeof(UIRelativeTable));
		return root;
	}

	/// <summary>
	/// Adds one UILabel child per given name and returns the same root, so a call can wrap _Make
	/// directly.
	/// </summary>
	static GameObject _Labelled(GameObject root, params string[] labels)
	{
		foreach (string label in labels)
		{
			_Make(label, root.transform, typeof(UILabel));
		}
		return root;
	}

	// an object whose component writes its text into its child "Label"
	static GameObject _LabelItem(string name, Type renderer)
	{
		return _Labelled(_Make(name, null, renderer), "Label");
	}

	// a row of the statistics popup: its name, description and icon, and its button
	static GameObject _SettingsRow(string name, string buttonName, Type button)
	{
		// The row comes from _IconRow with a ShopItemRenderer. Its button child, named buttonName,
		// gets BoxCollider, UIButton and the given button type together.
		GameObject root = _IconRow(name);
		_Make(buttonName, root.transform, typeof(BoxCollider), typeof(UIButton), button);
		return root;
	}

	// a row's labels and the container that ShopItemRenderer puts the row's icon in
	static GameObject _IconRow(string name)
	{
		GameObject root = _Labelled(_Make(name, null, typeof(ShopItemRenderer)), "ItemName", "ItemDescription");
		_Make("IconContainer", root.transform);
		return root;
	}

	static GameObject _WebPageRow(string name, string buttonName, Type button, string varName)
	{
		// GetComponentInChildren also searches the root itself and returns the first match. The
		// button type must be OpenWebPageButton or derive from it; otherwise the lookup returns
		// null and setting varPicker throws NullReferenceException. For example, ShopItemTwitter
		// selects "FollowedOnTwitter".
		GameObject root = _SettingsRow(name, buttonName, button);
		root.GetComponentInChildren<OpenWebPageButton>().varPicker.selected = varName;
		return root;
	}

	static GameObject _QualityRow()
	{
		// Has the same two labels as an icon row but uses QualityShopItemRenderer, has two buttons
		// and no icon container.
		GameObject root = _Labelled(_Make("ShopItemQuality", null, typeof(QualityShopItemRenderer)), "ItemName", "ItemDescription");
		_Make("LowButton", root.transform, typeof(BoxCollider), typeof(UIButton));
		_Make("HighButton", root.transform, typeof(BoxCollider), typeof(UIButton));
		return root;
	}

	static GameObject _StatisticsRow()
	{
		GameObject root = _Labelled(_Make("StatisticsItem", null, typeof(BoxCollider), typeof(StatisticsItemRenderer)), "ItemName", "ItemDescription");
		_Make("BackgroundDark", root.transform);
		_Make("BackgroundLight", root.transform);
		return root;
	}

	// resetting progress, once the prompt is answered yes
	static GameObject _ResetRow()
	{
		// RESET_STATS is raised only through the confirm prompt, which is identified by promptId
		// "RESET".
		GameObject root = _IconRow("ShopItemReset");
		UIEventButton reset = _Button("ResetButton", root.transform, GameEvent.RESET_STATS).GetComponent<UIEventButton>();
		reset.promptToConfirm = true;
		reset.promptId = "RESET";
		return root;
	}

	// "Are you sure?": YES and NO answer the button that asked
	static GameObject _PromptPopup()
	{
		// The answers raise PopupEvent.YES and PopupEvent.NO through the UIEventButton that
		// _Button adds.
		GameObject root = _Make("PromptPopup", null, typeof(ModalPopup));
		_Make("Label", root.transform, typeof(UILabel));
		_Button("ButtonYes", root.transform, PopupEvent.YES);
		_Button("ButtonNo", root.transform, PopupEvent.NO);
		return root;
	}

	static GameObject _ShopPopup()
	{
		// MenuContent is given to ShopPopup as menuContent. BtnBuy and BtnUnbuyable each get a
		// UIBuyButton with its own Label. Only BtnUnbuyable raises an event,
		// EffectEvent.NOT_ENOUGH_COINS, because BtnBuy is made with _Make and has no
		// UIEventButton.
		GameObject root = _Make("ShopPopup", null);
		root.AddComponent<ShopPopup>().menuContent = _Make("MenuContent", root.transform);
		_Button("BtnBack", root.transform, GameEvent.BACK);
		GameObject context = _Make("Context", root.transform);
		_Make("ItemNameLabel", _Make("HeaderContainer", context.transform).transform, typeof(UILabel));
		_Make("DescriptionLabel", _Make("Content", context.transform).transform, typeof(UILabel), typeof(UITypingLabel));
		GameObject buttons = _Make("Buttons", context.transform);
		_BuyButton(_Make("BtnBuy", buttons.transform, typeof(BoxCollider), typeof(UIButton)));
		_BuyButton(_Button("BtnUnbuyable", buttons.transform, EffectEvent.NOT_ENOUGH_COINS));
		_Make("BtnEquip", buttons.transform, typeof(BoxCollider), typeof(UIButton));
		_Make("BtnEquipped", buttons.transform);
		_Make("BtnMaxedOut", buttons.transform);
		_Make("BtnLocked", buttons.transform);
		// Two sets of upgrade marks, one with 3 levels and one with 6, the same counts the
		// upgradable list items use.
		_UpgradeLevels(_Make("Levels3", context.transform), 3);
		_UpgradeLevels(_Make("Levels6", context.transform), 6);
		_Make("ItemBought", context.transform, typeof(BoughtHighlight));
		// the wizard behind the counter, dressed as the player's wizard
		GameObject wizard = _Make("Wizard", context.transform);
		foreach (string part in new string[] { "Outfit", "Mask", "Hat", "Staff" })
		{
			GameObject partObject = _Make(part, wizard.transform);
			// Each part's animator gets its Library from a tk2dSpriteAnimation on a child named
			// "Library". The character components are added only after all four parts exist.
			partObject.AddComponent<tk2dSpriteAnimator>().Library = _Make("Library", partObject.transform).AddComponent<tk2dSpriteAnimation>();
		}
		wizard.AddComponent<CharacterAnimationController>();
		wizard.AddComponent<CharacterWardrobe>();
		wizard.AddComponent<CharacterStaff>();
		return root;
	}

	static void _BuyButton(GameObject button)
	{
		// Adds UIBuyButton to the given button and points its label field at a new "Label" child.
		button.AddComponent<UIBuyButton>().label = _Make("Label", button.transform).AddComponent<UILabel>();
	}

	/// <summary>
	/// Makes Level1 to Level&lt;count&gt;, each with LevelOn and LevelOff children and an
	/// UpgradeLevel added after them; count 3 gives Level1, Level2 and Level3. The container's
	/// UpgradeLevels is added before any level exists. With count 0 or less the container gets no
	/// levels.
	/// </summary>
	static void _UpgradeLevels(GameObject levels, int count)
	{
		levels.AddComponent<UpgradeLevels>();
		for (int i = 0; i < count; i++)
		{
			GameObject level = _Make("Level" + (i + 1), levels.transform, typeof(BoughtHighlight));
			_Make("LevelOn", level.transform);
			_Make("LevelOff", level.transform);
			level.AddComponent<UpgradeLevel>();
		}
	}

	// one of the shop's three columns: its title, its headers and the grid its items go in
	static GameObject _ShopList()
	{
		// The items go in "List/Grid", a UIRelativeTable; the title is a separate label beside
		// List.
		GameObject root = _Make("ShopListRenderer", null, typeof(ShopListRenderer));
		_Make("Title", root.transform, typeof(UILabel));
		_Make("Grid", _Make("List", root.transform).transform, typeof(UIRelativeTable));
		return root;
	}

	// an item of a shop column: press it to select it; levels: the marks of an upgrade (0: one mark, bought or not)
	static GameObject _ShopListItem(string name, Type renderer, int levels)
	{
		// The root gets a collider, a UIDelegateButton and the renderer type. "Button" and
		// "Selected" each hold "Normal" and "Locked" children. Content holds the icon container,
		// the "New" and "Equipped" flags and the level marks.
		GameObject root = _Make(name, null, typeof(BoxCollider), typeof(UIDelegateButton), renderer);
		GameObject button = _Make("Button", root.transform);
		_Make("Normal", button.transform);
		_Make("Locked", button.transform);
		GameObject selected = _Make("Selected", root.transform);
		_Make("Normal", selected.transform);
		_Make("Locked", selected.transform);
		GameObject content = _Make("Content", root.transform);
		_Make("IconContainer", content.transform);
		GameObject flags = _Make("Flags", content.transform);
		_Make("New", flags.transform);
		_Make("Equipped", flags.transform);
		if (levels > 0)
		{
			_UpgradeLevels(_Make("Levels", content.transform), levels);
		}
		else
		{
			// With levels 0 there is one mark named "Level" directly under Content, rather than
			// the "Levels/LevelN" path of upgradable items.
			GameObject level = _Make("Level", content.transform);
			_Make("LevelOn", level.transform);
			_Make("LevelOff", level.transform);
			level.AddComponent<UpgradeLevel>();
		}
		return root;
	}

	#endregion

	#region Tutorials (scene objects, prefabs)

	/// <summary>
	/// Both are empty objects under "GUI" and "GUI/Top", which must already exist from _BuildGame.
	/// </summary>
	static void _TutorialScene()
	{
		// the tutorial panels open here
		_Make("CenterTutorialGUI", _Scene("GUI"));
		// the health flags, that the controls tutorial shows as it explains them
		_Make("Flags", _Scene("GUI/Top"));
	}

	static void _TutorialPrefabs()
	{
		_prefabs["Game/Tutorials/TutorialPanel"] = _TutorialPanel;
		_prefabs["Game/Tutorials/TutorialWizard"] = _TutorialWizard;
		_prefabs["Game/FireworksParticle"] = delegate { return _Make("FireworksParticle", null, typeof(ParticleSystem)); };
	}

	// a text bubble: the text and instructions, and "tap to continue" once it is open
	static GameObject _TutorialPanel()
	{
		// The background sprite is 400 wide and the bubble's minimum size is 40 by 40. The text
		// labels are "Text" and "Instructions", in that order in textLabels.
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
		// The swoosh starts inactive, so GameObject.Find cannot see it until something activates
		// it.
		_Make("Swoosh", root.transform, typeof(tk2dSprite), typeof(tk2dSpriteAnimator)).SetActive(false);
		_Make("CastEffectsContainer", root.transform);
		// TutorialWizardAnimator is added after all parts and the cast effects container exist.
		root.AddComponent<TutorialWizardAnimator>();
		return root;
	}

	#endregion

	#region Leaderboards, achievements, sharing, ads (scene objects, prefabs)

	/// <summary>
	/// Needs "GameWorld" from _BuildGame.
	/// </summary>
	static void _SocialScene()
	{
		// the friends' best heights beside the tower in the endless world
		_Make("FriendScores", _Scene("GameWorld"), typeof(InGameFriendScores));
	}

	static void _SocialPrefabs()
	{
		_prefabs["Menu/Leaderboard/Leaderboard"] = delegate { return _Make("Leaderboard", null, typeof(LeaderboardRenderer)); };
		_prefabs["Menu/Leaderboard/LeaderboardItem"] = _LeaderboardItem;
		_prefabs["Menu/Leaderboard/GameCenterButton"] = _GameCenterButton;
		_prefabs["Game/FriendScoreMarker"] = _FriendScoreMarker;
		// "Loading highscores..." while the endless world's scores load
		_prefabs["Menu/Leaderboard/LeaderboardSpinner"] = delegate { return _LabelItem("LeaderboardSpinner", typeof(LeaderboardSpinnerRenderer)); };
	}

	// one row of the endless world's leaderboard
	static GameObject _LeaderboardItem()
	{
		// Each row has three labels, PlayerName, Score and Rank, and three sprites, Medal and two
		// backgrounds.
		GameObject root = _Make("LeaderboardItem", null, typeof(LeaderboardItemRenderer));
		foreach (string name in new string[] { "PlayerName", "Score", "Rank" })
		{
			_Make(name, root.transform, typeof(UILabel));
		}
		foreach (string name in new string[] { "Medal", "BackgroundLight", "BackgroundDark" })
		{
			_Make(name, root.transform, typeof(UISprite));
		}
		return root;
	}

	// the leaderboard's button to Play Game Services, or the label that asks to sign in
	static GameObject _GameCenterButton()
	{
		GameObject root = _Make("GameCenterButton", null, typeof(GameCenterButtonRenderer));
		_Make("BtnGameCenter", root.transform, typeof(BoxCollider), typeof(UIButton));
		_Make("AuthenticationLabel", root.transform, typeof(UILabel), typeof(UILanguageLabel));
		return root;
	}

	static GameObject _FriendScoreMarker()
	{
		GameObject root = _Make("FriendScoreMarker", null, typeof(FriendScoreMarker));
		_Make("ScoreLabel", root.transform, typeof(UILabel));
		_Make("NameLabel", root.transform, typeof(UILabel));
		return root;
	}

	#endregion

	#region Sharing the tower (scene objects, prefabs)

	/// <summary>
	/// Adds ScreenshotCamera to the main camera and the two cloud cameras by path. These paths must
	/// match the names made in _BuildGame; a missing one makes _Scene throw.
	/// </summary>
	static void _ShareScene()
	{
		// the cameras whose views the score summary's screenshot holds: the tower and the clouds behind it
		foreach (string path in new string[] { "CameraContainer/Main Camera", "BackgroundParallax/ParallaxCameraContainer/CloudParallaxCameraBack1", "BackgroundParallax/ParallaxCameraContainer/CloudParallaxCameraBack2" })
		{
			_Scene(path).gameObject.AddComponent<ScreenshotCamera>();
		}
	}

	static void _SharePrefabs()
	{
		_prefabs["Popup/SharePopup"] = _SharePopup;
		_prefabs["GUI/CameraFlash"] = delegate { return _Make("CameraFlash", null, typeof(Renderer), typeof(MeshFilter), typeof(CameraFlash)); };
	}

	// the screenshot in its frame; save to the camera roll, share, close; Facebook and Twitter (hidden by the popup)
	static GameObject _SharePopup()
	{
		// The camera roll button has its own "Label" child. NoButton has no UIEventButton, so
		// unlike the other four buttons it raises no event through one.
		GameObject root = _Make("SharePopup", null, typeof(SharePopup));
		GameObject screenshot = _Make("ScreenshotContainer", root.transform);
		_Make("ScreenshotFrame", screenshot.transform, typeof(UISprite));
		_Make("Screenshot", screenshot.transform, typeof(Renderer), typeof(MeshFilter));
		_Make("Label", _Button("CRButton", root.transform, MenuEvent.CAMERA_ROLL).transform, typeof(UILabel));
		_Button("ShareButton", root.transform, MenuEvent.SHARE_GENERAL);
		_Button("FBButton", root.transform, MenuEvent.SHARE_FACEBOOK);
		_Button("TwitterButton", root.transform, MenuEvent.SHARE_TWITTER);
		_Make("NoButton", root.transform, typeof(BoxCollider), typeof(UIButton));
		return root;
	}

	#endregion

	#region Helpers

	/// <summary>An object the scene already holds, by name or path.</summary>
	static Transform _Scene(string path)
	{
		// GameObject.Find takes a name or a slash-separated hierarchy path and returns null when
		// no active object matches. Reading .transform on that null throws NullReferenceException,
		// so a missing or inactive object stops the build here.
		return GameObject.Find(path).transform;
	}

	/// <summary>
	/// Creates the object and parents it only when parent is non-null; otherwise it stays at the
	/// scene root. Components are added in the order given, and a type that is not a Component
	/// makes AddComponent fail. Returns the new object for further wiring.
	/// </summary>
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
		// Every event button has a BoxCollider, a UIButton and a UIEventButton whose eventPicker
		// is set to eventName. The host's "click" command checks that collider before sending
		// OnPress and OnClick.
		GameObject button = _Make(name, parent, typeof(BoxCollider), typeof(UIButton));
		button.AddComponent<UIEventButton>().eventPicker.selected = eventName;
		return button;
	}

	static GameObject _PopupButton(string name, Transform parent, string popupName)
	{
		// The popup picker is replaced with a new one and then given the popup's name, such as
		// "Menu", "Pause" or "Statistics" in the calls above.
		GameObject button = _Make(name, parent, typeof(BoxCollider), typeof(UIButton));
		UIButtonPopupOpen open = button.AddComponent<UIButtonPopupOpen>();
		open.popupPicker = new PopupPicker();
		open.popupPicker.selected = popupName;
		return button;
	}

	#endregion
}
