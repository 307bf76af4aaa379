/*
 * Pause popup: when it opens, it sets the game state to PAUSE and fills its sub menu with the
 * current world's menu group. If there is no menu group, it builds a missions list instead. It
 * then sizes the scroll background to fit the table, repeats that on every table reposition, and
 * removes that handler in _Cleanup.
 */
using UnityEngine;

public class Pause : BasePopup
{
	private const float _TABLE_MARGIN = 80f;
	private const float _TABLE_MARGIN_DIPLOMA = 38f;

	private string _prevState;

	private GameObject _background;
	private UISprite _backgroundSprite;
	private UIRelativeTable _subMenuTable;

	private bool _diplomaVisible;

	public override void HandlePopupOpened()
	{
		base.HandlePopupOpened();
		
		_background = ZentaVel.FindChildByName(gameObject, "ScrollBackground");
		_backgroundSprite = _background.GetComponent<UISprite>();

		_subMenuTable = ZentaVel.FindChildByName(gameObject,"Table").GetComponent<UIRelativeTable>();
		_subMenuTable.onReposition += _HandleTableUpdate;

		SubMenu subMenu = gameObject.GetComponentInChildren<SubMenu>();

		World world = Singleton<WorldManager>.Instance.currentWorld;
		
		MenuGroup menuGroup = Singleton<WorldManager>.Instance.GetMenuGroup(world.id);

		Singleton<StateManager>.Instance.state = "PAUSE";

		// Fallback list: a divider, up to three active missions looked up by the var names world
		// id plus ActiveMission1 to 3, a world-completed text when none is found, and then the
		// diploma item.
		if(menuGroup == null)
		{
			MenuGroup missionsMenu = new MenuGroup("Missions", -1);

			missionsMenu.AddMenuItem(new MenuDivider(world.id, "RedLargeDivider"));

			int multiplier = 0;
			if(Singleton<MissionManager>.Instance.GetMissionByVarName(world.id + "ActiveMission1") != null)
			{
				missionsMenu.AddMenuItem(new ActiveMission(world.id + "ActiveMission1", "ActiveMission"));
				multiplier++;
			}

			if(Singleton<MissionManager>.Instance.GetMissionByVarName(world.id + "ActiveMission2") != null)
			{
				missionsMenu.AddMenuItem(new ActiveMission(world.id + "ActiveMission2", "ActiveMission"));
				multiplier++;
			}

			if(Singleton<MissionManager>.Instance.GetMissionByVarName(world.id + "ActiveMission3") != null)
			{
				missionsMenu.AddMenuItem(new ActiveMission(world.id + "ActiveMission3", "ActiveMission"));
				multiplier++;
			}

			// multiplier only counts the missions added; when it is zero, the world-completed
			// description is shown with the world name filled in.
			if(multiplier <= 0)
			{
				missionsMenu.AddMenuItem(new MenuTextItem(LanguageManager.Gets("WORLD_COMPLETEDDESCRIPTION").Replace("{CURRENT_WORLD_NAME}", world.GetName()), "TextItem"));
			}

			missionsMenu.AddMenuItem(new DiplomaItem(world.id, "BricksEarned"));

			subMenu.CreateSubMenu(missionsMenu);
		}
		else
		{
			subMenu.CreateSubMenu(menuGroup);
		}

		_HandleTableUpdate();

		ZentaVel.SetLayerRecursively(subMenu.gameObject, gameObject.layer);
	}

	protected override void _Cleanup()
	{
		base._Cleanup();

		if(_subMenuTable != null)
		{
			_subMenuTable.onReposition -= _HandleTableUpdate;
		}
	}
	
	private void _HandleTableUpdate()
	{	
		// The table's bounds are measured relative to the background and then multiplied by the
		// background's scale.
		Bounds bounds =	NGUIMath.CalculateRelativeWidgetBounds(_background.transform, _subMenuTable.transform);

		Vector3 backgroundScale = _background.transform.localScale;
		bounds.min = Vector3.Scale(bounds.min, backgroundScale);
		bounds.max = Vector3.Scale(bounds.max, backgroundScale);

		backgroundScale = _background.transform.localScale;

		DiplomaRenderer diplomaRenderer = _subMenuTable.GetComponentInChildren<DiplomaRenderer>();

		// A visible diploma seal uses the smaller 38 margin instead of 80; with unit scale, a
		// table 300 high gives a sprite height of 338 instead of 380.
		if(diplomaRenderer != null && diplomaRenderer.sealVisible)
		{
			backgroundScale.y = bounds.size.y + _TABLE_MARGIN_DIPLOMA;
		}
		else
		{
			backgroundScale.y = bounds.size.y + _TABLE_MARGIN;
		}

		// Only the sprite height changes; the localScale copied into backgroundScale is never
		// written back.
		_backgroundSprite.height = (int)backgroundScale.y;
	}
}
