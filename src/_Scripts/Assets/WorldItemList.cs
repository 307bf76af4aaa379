/*
 * Shows one world's panel: its mission list with a completion text and diploma, or, while the
 * world is locked or its unlock not yet shown, a locked or unlocked notice listing what the
 * previous world's level grants. Setting world moves the subscriptions to that world's
 * Completed/Failed, unlock-shown and level-up events, then rebuilds. Each rebuild first tweens the
 * scroll background down to a small height and builds the sub-menu when that finishes; when the
 * table reports a reposition the background is tweened to fit, and every height step resizes the
 * list panel's clip.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldItemList : MonoBehaviour
{
	public event System.Action<World> MissionFinishedForWorld;

	/// <summary>
	/// Added below the table's measured height, and also the collapsed height the background
	/// shrinks to before each rebuild.
	/// </summary>
	private const float _TABLE_MARGIN = 80;
	/// <summary>
	/// Smaller margin used when the diploma seal is visible.
	/// </summary>
	private const float _TABLE_MARGIN_DIPLOMA = 38;

	private World _world;
	private bool _initialized;

    private GameObject _background;
    private UISprite _backgroundSprite;

    private UIPanel _listPanel;
	/// <summary>
	/// Space between the list clip and the background's bottom, measured once in _Init and reused
	/// for every height change.
	/// </summary>
	private float _listPanelBottomMargin;

	private SubMenu _subMenu;
	private UIRelativeTable _subMenuTable;

	/// <summary>
	/// Mission rows of the last locally built missions menu, each subscribed to
	/// OnNoNewMissionAvailable until cleaned up.
	/// </summary>
	private List<MissionRenderer> _missionRenderers;

	private readonly Color _LOCKED_LABEL_COLOR = new Color(0.7372549f, 0.13725491f, 0.2901961f);
	private readonly Color _UNLOCKED_LABEL_COLOR = new Color(0.2901961f, 0.03137255f, 0.003921569f);

	/// <summary>
	/// Setting, even to the current world, re-subscribes and rebuilds through _HandleWorldChange.
	/// </summary>
	public World world
	{
		get
		{
			return _world;
		}
		set
		{
			_HandleWorldChange(value);
		}
	}

	/// <summary>
	/// Returns a copy of the tracked list; the list exists only after a missions menu has been
	/// built here.
	/// </summary>
	public MissionRenderer[] missionRenderers
	{
		get
		{
			return _missionRenderers.ToArray();
		}
	}

	// Use this for initialization
	void Start ()
	{
		if(!_initialized)
		{
			_Init();
		}
	}

	private void OnDestroy()
	{
		if(_world != null)
		{
			_world.Completed -= _HandleWorldStatusUpdated;
			_world.Failed -= _HandleWorldStatusUpdated;
			
			if(Singleton<EventManager>.exists)
			{
				Singleton<EventManager>.Instance.RemoveEventListener(_world.id + "UnlockShown", _HandleWorldUnlockShown);
				Singleton<EventManager>.Instance.RemoveEventListener(EffectEvent.SHOW_DIPLOMA, _HandleShowDiploma);
				Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.LEVEL_UP_COMPLETED, _HandleWorldLevelUpComplete);
			}
		}

		// The reposition handler is attached during a build, so it is detached here whenever the
		// table exists.
		if(_subMenuTable)
		{
			_subMenuTable.onReposition -= _HandleTableUpdate;
		}
	}

	private void _Init()
	{
		if(_initialized)
			return;

		_background = ZentaVel.FindChildByName(gameObject, "ScrollBackground");
		_backgroundSprite = _background.GetComponent<UISprite>();
		_listPanel = ZentaVel.FindInChildrenByName<UIPanel>(gameObject, "ListPanel");

        float backgroundTopMargin = _background.transform.localPosition.y;
        float backgroundHeight = _backgroundSprite.height;

        float listPanelTopMargin = _listPanel.transform.localPosition.y;
        float listPanelHeight = _listPanel.baseClipRegion.w;

        // E.g. background at y 0 and 600 high, list panel at y -50 with a 400-high clip: 600 - 0 -
        // (400 + 50) = 150.
        _listPanelBottomMargin = backgroundHeight - backgroundTopMargin - (listPanelHeight - listPanelTopMargin);

		_subMenu = _listPanel.gameObject.GetComponentInChildren<SubMenu>();
		_subMenuTable = _subMenu.gameObject.GetComponent<UIRelativeTable>();

		Singleton<EventManager>.Instance.AddEventListener(EffectEvent.SHOW_DIPLOMA, _HandleShowDiploma);

		_initialized = true;
	}

	public void UpdateTable()
	{
		_UpdateTable();
	}

	private void _UpdateTable()
	{
		if(!_initialized)
		{
			_Init();
		}

		// The background collapses to _TABLE_MARGIN first and the new contents are built only when
		// that tween completes, so the list grows from the collapsed state.
		_AnimateTableHeightTo(_TABLE_MARGIN, "_UpdateTableContents");
	}

	private void _AnimateTableHeightTo(float targetHeight, string onComplete = "")
	{
		if(!_initialized)
		{
			_Init();
		}

		// Stopping cancels any height tween on this object, so a collapse stopped early never
		// reaches its rebuild callback.
		iTween.Stop(gameObject);
		
		Hashtable tweenParams = new Hashtable();
		tweenParams.Add("from", _backgroundSprite.height);
		tweenParams.Add("to", targetHeight);
		tweenParams.Add("time", 0.3f);
		tweenParams.Add("easetype", iTween.EaseType.easeOutExpo);
		tweenParams.Add("islocal", true);
		tweenParams.Add("onupdate", "_HandleTableHeightUpdate");
		tweenParams.Add("onupdatetarget", gameObject);
		// Callbacks are sent by name to this GameObject, so the named methods must keep these
		// exact names.
		if(!string.IsNullOrEmpty(onComplete))
		{
			tweenParams.Add("oncomplete", onComplete);
			tweenParams.Add("oncompletetarget", gameObject);
		}
		
		iTween.ValueTo(gameObject, tweenParams);
	}

	private void _HandleTableHeightUpdate(float value)
	{
		float newItemListBackgroundHeight = value;
		// The sprite height is truncated to an int, while the clip calculation keeps the unrounded
		// value.
		_backgroundSprite.height = (int)value;

		float listVerticalOffset = _listPanel.transform.localPosition.y;
		// With the numbers from _Init's example, height 600 gives 600 - 50 - 150 = 400, the
		// original clip height.
		float newListPanelHeight = newItemListBackgroundHeight + listVerticalOffset - _listPanelBottomMargin;

		DiplomaRenderer diplomaRenderer = _subMenuTable.GetComponentInChildren<DiplomaRenderer>();
		// A visible seal adds 42 to the clip, but only once it already exceeds 42, so the
		// collapsed state stays small.
		if(diplomaRenderer != null && diplomaRenderer.sealVisible)
		{
			float diplomaHeight = 42f;

			if(newListPanelHeight > diplomaHeight)
				newListPanelHeight += diplomaHeight;
		}

        Vector4 listPanelClip = _listPanel.baseClipRegion;
		listPanelClip.w = newListPanelHeight;
		// Minus half the height centres the clip below the panel origin, so its top edge stays
		// fixed and it grows downward.
		listPanelClip.y = -newListPanelHeight/2;
        _listPanel.baseClipRegion = listPanelClip;
	}

	private void _UpdateTableContents()
	{
		// Runs as the collapse tween's completion; without a world nothing is built.
		if(world == null)
			return;

		// Hooked when the table has no children, as on a first build, so later content changes
		// resize the background.
		if(_subMenuTable.children.Count <= 0)
		{
			_subMenuTable.onReposition += _HandleTableUpdate;
		}

		if(world.unlocked && world.unlockShown)
		{
			// A group already registered for this world in WorldManager is reused as is; otherwise
			// a missions group is built with a divider, one row per ActiveMission1 to 3 variable
			// that resolves to a mission, a completion text when none do, and a diploma.
			MenuGroup missionMenu = Singleton<WorldManager>.Instance.GetMenuGroup(world.id);
			if(missionMenu == null)
			{
				missionMenu = new MenuGroup("Missions");
				missionMenu.AddMenuItem(new MenuDivider(world.id, "RedLargeDivider"));

				int droneCount = 0;
				if(Singleton<MissionManager>.Instance.GetMissionByVarName(world.id + "ActiveMission1") != null)
				{
					missionMenu.AddMenuItem(new ActiveMission(world.id + "ActiveMission1", "ActiveMission"));
					droneCount ++;
				}
				if(Singleton<MissionManager>.Instance.GetMissionByVarName(world.id + "ActiveMission2") != null)
				{
					missionMenu.AddMenuItem(new ActiveMission(world.id + "ActiveMission2", "ActiveMission"));
					droneCount ++;
				}
				if(Singleton<MissionManager>.Instance.GetMissionByVarName(world.id + "ActiveMission3") != null)
				{
					missionMenu.AddMenuItem(new ActiveMission(world.id + "ActiveMission3", "ActiveMission"));
					droneCount ++;
				}
				
				if(droneCount <= 0)
				{
					// The localized text has {CURRENT_WORLD_NAME} replaced by this world's display
					// name.
					missionMenu.AddMenuItem(new MenuTextItem(LanguageManager.Gets("WORLD_COMPLETEDDESCRIPTION").Replace("{CURRENT_WORLD_NAME}", world.GetName()), "TextItem"));
				}
				
				// add diploma
				missionMenu.AddMenuItem(new DiplomaItem(world.id, "BricksEarned"));
				
				_subMenu.CreateSubMenu(missionMenu);
				
				// Rows are tracked only for a menu built here; a reused group's rows are not
				// collected.
				_UpdateMissionRenderers();
			}
			else
			{
				_subMenu.CreateSubMenu(missionMenu);
			}
		}
		else
		{
			// render unlock menus
			MenuGroup unlockMenu = new MenuGroup("UnlockWorld");
			if(!world.unlocked)
			{
				unlockMenu.AddMenuItem(new MenuDivider("WORLD_LOCKED", "RedLargeDivider"));
			}
			else
			{
				unlockMenu.AddMenuItem(new MenuDivider("WORLD_UNLOCKED", "RedLargeDivider"));
			}
			
			string prevWorldName = string.Empty;
			// Keeps the name just before this world: for order A, B, C and world C it yields B.
			foreach(string worldName in Singleton<WorldManager>.Instance.worldNames)
			{
				if(worldName == world.id)
					break;
				
				prevWorldName = worldName;
			}
			
			World previousWorld = Singleton<WorldManager>.Instance.GetWorldByName(prevWorldName);
			
			if(!world.unlocked)
			{
				unlockMenu.AddMenuItem(new ColoredMenuTextItem(LanguageManager.Gets("WORLD_LOCKEDDESCRIPTION").
				                              Replace("{PREVIOUS_WORLD_NAME}", previousWorld.GetName()).
				                              Replace("{CURRENT_WORLD_NAME}", world.GetName()), _LOCKED_LABEL_COLOR, "ColoredTextItem"));
			}
			else
			{
				unlockMenu.AddMenuItem(new ColoredMenuTextItem(LanguageManager.Gets("WORLD_UNLOCKEDDESCRIPTION").
				                              Replace("{PREVIOUS_WORLD_NAME}", previousWorld.GetName()).
				                              Replace("{CURRENT_WORLD_NAME}", world.GetName()), _UNLOCKED_LABEL_COLOR, "ColoredTextItem"));
			}
			
			WorldLevel lastWorldLevel = previousWorld.currentLevel;
			
			// if world is unlocked, but the unlock wasn't seen, the we want to show the previous world's level unlocked effect
			if(world.unlocked && !world.unlockShown)
				lastWorldLevel = previousWorld.previousLevel;
			
			// Each effect becomes a WorldUnlockItem for its variable, marked with this world's
			// unlocked state; a null list adds none.
			if(lastWorldLevel.effects != null)
			{
				foreach(VarTarget effect in lastWorldLevel.effects)
				{
					WorldUnlockItem unlockItem = new WorldUnlockItem(effect.varName, "WorldUnlockItem");
					unlockItem.unlocked = world.unlocked;
					unlockMenu.AddMenuItem(unlockItem);
				}
			}
			
			_subMenu.CreateSubMenu(unlockMenu);
		}
	}

	/// <summary>
	/// Re-collects mission rows from the newly created sub-menu after cleaning up the old ones,
	/// subscribing to each so an exhausted row can be removed.
	/// </summary>
	private void _UpdateMissionRenderers()
	{
		if(_missionRenderers != null)
		{
			_CleanUpMissionRenderers();
		}

		_missionRenderers = new List<MissionRenderer>(_subMenu.gameObject.GetComponentsInChildren<MissionRenderer>());

		if(_missionRenderers != null)
		{
			foreach(MissionRenderer renderer in _missionRenderers)
			{
				renderer.OnNoNewMissionAvailable += _HandleNoNewMissionAvailable;
			}
		}
	}

	private void _CleanUpMissionRenderers()
	{
		if(_missionRenderers != null)
		{
			// A copy is iterated because _CleanUpMissionRenderer removes entries from the list.
			MissionRenderer[] renderers = _missionRenderers.ToArray();
			foreach(MissionRenderer renderer in renderers)
			{
				_CleanUpMissionRenderer(renderer);
			}
		}
	}

	private void _CleanUpMissionRenderer(MissionRenderer missionRenderer)
	{
		if(missionRenderer != null)
		{
			missionRenderer.OnNoNewMissionAvailable -= _HandleNoNewMissionAvailable;
			
			if(_missionRenderers.Contains(missionRenderer))
				_missionRenderers.Remove(missionRenderer);
			
			// Deactivating hides the row at once, since Destroy only takes effect later in the
			// frame.
			missionRenderer.gameObject.SetActive(false);
			Destroy(missionRenderer.gameObject);
		}
	}

	private void _HandleNoNewMissionAvailable(MissionRenderer missionRenderer)
	{
		_CleanUpMissionRenderer(missionRenderer);

		// While other rows remain, a reposition is enough; only the last row's removal rebuilds
		// the panel.
		if(_missionRenderers.Count > 0)
		{
			_subMenuTable.repositionNow = true;
			return;
		}
		
		// update table (render unlock info)
		_UpdateTable();
	}

	private void _HandleShowDiploma(BaseEvent evt)
	{
		// Reapplies the current height so the clip gains the seal's extra 42 once the diploma
		// shows it.
		_HandleTableHeightUpdate(_backgroundSprite.height);
	}

	private void _HandleWorldStatusUpdated(Objective obj)
	{
		_UpdateTable();
	}

	private void _HandleWorldLevelUpComplete(BaseEvent evt)
	{
		// Acts only after a level-up that completes the world's final level: every tracked mission
		// is finished through MissionManager, its row removed, and the panel rebuilt.
		if(_world != null && _world.finalLevelCompleted)
		{
			if(_missionRenderers != null && _missionRenderers.Count > 0)
			{
				MissionRenderer[] renderers = _missionRenderers.ToArray();

				foreach(MissionRenderer renderer in renderers)
				{
					// Read before cleanup destroys the renderer's GameObject.
					Mission mission = renderer.mission;
					
					_CleanUpMissionRenderer(renderer);
					Singleton<MissionManager>.Instance.FinishMission(mission);
				}
			
				_UpdateTable();
			}
		}
	}

	private void _HandleTableUpdate()
    {
        // Measures the table relative to the background and adds a margin: 500-high content gives
        // a 580 target, or 538 with a visible seal. The tween gets no completion callback, so
        // resizing never starts a rebuild.
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(_background.transform, _subMenuTable.transform);
		Vector3 newSpriteSize = _backgroundSprite.localSize;

		DiplomaRenderer diploma = _subMenuTable.GetComponentInChildren<DiplomaRenderer>();
		if(diploma != null && diploma.sealVisible)
		{
			newSpriteSize.y = b.size.y + _TABLE_MARGIN_DIPLOMA;
		}
		else
		{
			newSpriteSize.y = b.size.y + _TABLE_MARGIN;
		}

		_AnimateTableHeightTo(newSpriteSize.y);
    }

	private void _HandleWorldUnlockShown(BaseEvent evt)
	{		
		_UpdateTable();
	}

	private void _HandleWorldChange(World worldIn)
	{
		// The old world's subscriptions go first so its events stop rebuilding this panel.
		if(_world != null)
		{
			_world.Completed -= _HandleWorldStatusUpdated;
			_world.Failed -= _HandleWorldStatusUpdated;

			Singleton<EventManager>.Instance.RemoveEventListener(_world.id + "UnlockShown", _HandleWorldUnlockShown);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.LEVEL_UP_COMPLETED, _HandleWorldLevelUpComplete);
		}

		_world = worldIn;

		// The new world is used directly, so it must not be null.
		_world.Completed += _HandleWorldStatusUpdated;
		_world.Failed += _HandleWorldStatusUpdated;

		Singleton<EventManager>.Instance.AddEventListener(_world.id + "UnlockShown", _HandleWorldUnlockShown);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.LEVEL_UP_COMPLETED, _HandleWorldLevelUpComplete);

		// Setting world before Start works because the rebuild runs _Init when needed.
		_UpdateTable();
	}
}
