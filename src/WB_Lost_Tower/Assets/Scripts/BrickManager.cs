/*
 * Runs the tower. BrickManager spawns one controlled brick at a time above the highest brick or
 * platform, and releases it when it collides or when a BRICK_PLACED event names it. It destroys
 * bricks that miss or fall out of view, announcing each outcome as a game event. Each frame it
 * also publishes the tower height as the Height var and attaches at most three danger labels to
 * falling bricks. DangerLabelBehaviour is that label: it follows its brick in GUI space, shows its
 * marker after 0.4 seconds, and frees its slot in labelCount when the brick stops falling or is
 * gone. The roof goes through the same current-brick slot and ends the round with ROOF_PLACED.
 */
using UnityEngine;
using System.Collections.Generic;

public class DangerLabelBehaviour : MonoBehaviour
{
	private Brick _brick;
	private GameObject _dangerMarker;
	/// <summary>
	/// Assigned by BrickManager when it creates the label; Update decrements its labelCount, so it
	/// must be set before the label's first frame.
	/// </summary>
	[HideInInspector]
	public BrickManager brickManager;
	private Camera _guiCamera;

	void Start()
	{
		// Starting pose under the parent; _SetPosition overwrites the position every frame after
		// this.
		transform.localPosition = new Vector3(0, 25, 0);
		transform.localScale = new Vector3(1, 1, 1);
		_guiCamera = GameObject.Find("GuiCamera").camera;
		_dangerMarker = ZentaVel.FindChildByName(gameObject, "DangerMarker");
		_dangerMarker.SetActive(false);
		// brick is assigned right after instantiation, before Start runs, so the label can snap to
		// it at once.
		if(_brick != null)
			_SetPosition();
	}

	void OnDestroy()
	{
		CancelInvoke("_ShowDangerMarker");
	}

	[HideInInspector]
	public Brick brick
	{
		get	{
			return _brick;
		}
		set	{
			_brick = value;
		}
	}

	void Update () {
		if(brick != null)	{
			// The Invoke is queued again each frame while the marker is still hidden; every queued
			// call only activates it, and OnDestroy cancels any still pending.
			if(!_dangerMarker.activeSelf)
				Invoke("_ShowDangerMarker", 0.4f);
			_SetPosition();
			// When the brick stops falling, hasLabel is cleared so _UpdateDangerLabels can label
			// it again if it falls later, and the count frees a slot.
			if(!brick.IsFalling())	{
				brickManager.labelCount--;
				brick.hasLabel = false;
				Destroy(gameObject);
			}
		}
		else {
			// brick is null, which includes a destroyed brick through Unity's null comparison; the
			// slot is freed all the same.
			brickManager.labelCount--;
			Destroy(gameObject);
		}
	}

	void _ShowDangerMarker()	{
		_dangerMarker.SetActive(true);
	}
	
	void _SetPosition()	{
		// The brick's x and y are projected through the main camera at its near clip plane and
		// then unprojected through the GUI camera, so the label sits over the brick in GUI space.
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(new Vector3(brick.transform.position.x, brick.transform.position.y, Camera.main.nearClipPlane));
		
		Vector3 guiPoint = _guiCamera.ScreenToWorldPoint(screenPoint);
		// Clamps keep labels of bricks below or beside the view at the edge. Example: a GUI point
		// at x -2.3, y -1.4 ends up at -0.6, -0.99.
		if(guiPoint.y < -0.99f)
			guiPoint.y = -0.99f;
		if(guiPoint.x < -0.6f)
			guiPoint.x = -0.6f;
		else if(guiPoint.x > 0.6f)
			guiPoint.x = 0.6f;
		transform.position = guiPoint;
	}		
}

public class BrickManager : Singleton<BrickManager>
{
	#region Constants

	/// <summary>
	/// Bricks and the roof always spawn at x 0 and z 5; only the height varies.
	/// </summary>
	private const float _SPAWN_X = 0f;
	private const float _SPAWN_Z = 5f;
	/// <summary>
	/// _UpdateDangerLabels stops adding labels once labelCount reaches this.
	/// </summary>
	private const int _MAX_DANGER_LABELS = 3;

	#endregion

	#region Public variables

	/// <summary>
	/// Indexed by brick number: NextBrick, the forbidden numbers and Brick.brickNr are all
	/// positions in this array.
	/// </summary>
	public GameObject[] objectPrefabs;

	/// <summary>
	/// Shared with DangerLabelBehaviour: it is raised here when a label is made and lowered by the
	/// label when it goes away.
	/// </summary>
	[HideInInspector]
	public int labelCount;

	#endregion

	#region Private variables

	/// <summary>
	/// The brick the player controls, or the roof after SpawnRoof; it is null between a release or
	/// drop and the next spawn, and that is what lets Update spawn again.
	/// </summary>
	private Brick _currentBrick;
	private List<Brick> _bricks = new List<Brick>();
	private List<Platform> _platforms = new List<Platform>();
	/// <summary>
	/// Add does not check for duplicates and Remove takes out one copy, so a number added twice
	/// needs two removals to be allowed again.
	/// </summary>
	private List<int> _forbiddenBrickNumbers = new List<int>();
	private bool _spawnPaused;
	private Roof _roof;
	private InputManager _inputManager;

	#endregion

	#region Properties

	public Brick currentBrick
	{
		get
		{
			return _currentBrick;
		}
		set
		{
			_currentBrick = value;
		}
	}

	// A copy: callers remove bricks while they walk the list
	public List<Brick> bricks
	{
		get
		{
			return new List<Brick>(_bricks);
		}
	}

	#endregion

	#region Lifecycle

	void Start()
	{
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
		// PHYSICS_PAUSED is read from VarManager inside the handler, not from the event.
		Singleton<EventManager>.Instance.AddEventListener("PHYSICS_PAUSED", _HandlePhysicsPausedChanged);
	}

	void OnDestroy()
	{
		// Removal is skipped when no EventManager instance exists anymore.
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
			Singleton<EventManager>.Instance.RemoveEventListener("PHYSICS_PAUSED", _HandlePhysicsPausedChanged);
		}
	}

	void Update()
	{
		// Destroyed bricks compare equal to null, so bricks destroyed elsewhere are pruned before
		// anything below uses them.
		_bricks.RemoveAll(delegate(Brick brick) { return brick == null; });

		if(_currentBrick != null)
		{
			// A collision is checked first, so a brick that landed below the camera height is
			// released, not dropped.
			if(_currentBrick.collided)
			{
				_ReleaseCurrentBrick();
			}
			else if(_currentBrick.GetRealHeight() < Singleton<VarManager>.Instance.GetVar<float>("CameraHeight"))
			{
				// Missed the tower and left the screen
				_DropBrick(_currentBrick);
			}
			else
			{
				// The InputManager is found lazily and cached; while none exists, the brick gets
				// no control and the search repeats next frame.
				if(_inputManager == null)
				{
					_inputManager = (InputManager)FindObjectOfType(typeof(InputManager));
				}
				if(_inputManager != null)
				{
					_inputManager.updateControls(_currentBrick);
				}
			}
		}

		foreach(Brick brick in bricks)
		{
			// A brick that left the view is dropped whether it was placed or not; _DropBrick picks
			// the event.
			if(brick.fallenOutOfScreen)
			{
				_DropBrick(brick);
			}
		}

		// Recomputed after the drops, so the Height var no longer counts bricks removed this
		// frame.
		_UpdateHeight();

		// Releasing or dropping the current brick above empties the slot, so its replacement can
		// spawn in the same frame.
		if(_currentBrick == null && _CanSpawn())
		{
			CreateNewBrick();
		}

		_UpdateDangerLabels();
	}

	#endregion

	#region Spawning

	public void PauseSpawn()
	{
		_spawnPaused = true;
	}

	public void ResumeSpawn()
	{
		_spawnPaused = false;
	}

	public void AddForbiddenBrickNumber(int number)
	{
		_forbiddenBrickNumbers.Add(number);
	}

	public void RemoveForbiddenBrickNumber(int number)
	{
		_forbiddenBrickNumbers.Remove(number);
	}

	// Picks the brick that spawns next: the "NextBrick" var, shown by NextBrickGraphic
	public void PickNextBrick()
	{
		if(objectPrefabs == null || objectPrefabs.Length == 0)
		{
			return;
		}

		// Example: with 4 prefabs and 1 and 3 forbidden, brickNrs is [0, 2], and each is picked
		// half the time, since the integer Random.Range excludes its upper bound. With no prefabs,
		// or every number forbidden, NextBrick keeps its old value.
		List<int> brickNrs = new List<int>();
		for(int i = 0; i < objectPrefabs.Length; i++)
		{
			if(!_forbiddenBrickNumbers.Contains(i))
			{
				brickNrs.Add(i);
			}
		}
		if(brickNrs.Count == 0)
		{
			Debug.LogWarning("BrickManager: every brick is forbidden");
			return;
		}

		Singleton<VarManager>.Instance.SetVar<int>("NextBrick", brickNrs[Random.Range(0, brickNrs.Count)]);
	}

	// Spawns the next brick above the tower and hands it to the player
	public void CreateNewBrick()
	{
		// Uses the NextBrick value picked earlier by Reset or by the previous spawn; the following
		// one is picked only after this brick exists.
		Brick brick = CreateBrick(Singleton<VarManager>.Instance.GetVar<int>("NextBrick"), _GetSpawnPosition());
		_currentBrick = brick;
		brick.SetUnderControl();

		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.BRICK_SPAWNED, brick));

		PickNextBrick();
	}

	// addToBricks false: the brick is kept in bricks only once it lands (the long brick power-up makes it current itself)
	public Brick CreateBrick(int brickNr, Vector3 position, bool addToBricks = true)
	{
		// brickNr must be a valid index into objectPrefabs, and the prefab must carry a Brick
		// component.
		GameObject brickObject = (GameObject)Instantiate(objectPrefabs[brickNr], position, Quaternion.identity);
		Brick brick = brickObject.GetComponent<Brick>();
		brick.brickNr = brickNr;

		if(addToBricks)
		{
			_bricks.Add(brick);
		}
		return brick;
	}

	// Throws the current brick away (InputManager.deleteCurrentBrick); the next one spawns
	public void NextBrick()
	{
		// The roof can't be thrown away, and nothing happens when no brick is under control.
		if(_currentBrick == null || _currentBrick == _roof)
		{
			return;
		}

		Brick brick = _currentBrick;
		// The slot is cleared, so the next Update spawns a replacement.
		_currentBrick = null;
		_bricks.Remove(brick);

		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.BRICK_DISCARDED, brick));
		Singleton<ResourceManager>.Instance.InstantiateByName("POOF", brick.transform.position, null);
		Destroy(brick.gameObject);
	}

	public void RemoveBrick(Brick brick)
	{
		if(brick == null)
		{
			return;
		}

		// Unlike NextBrick and _DropBrick, this takes any brick, the roof included, and always
		// dispatches BRICK_REMOVED.
		if(brick == _currentBrick)
		{
			_currentBrick = null;
		}
		_bricks.Remove(brick);

		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.BRICK_REMOVED, brick));
		Destroy(brick.gameObject);
	}

	public void Reset()
	{
		// A checkpoint still solidifying is cancelled so its CHECKPOINT_SOLIDIFIED does not fire
		// into the next round.
		CancelInvoke("_HandleBricksSolidified");

		foreach(Brick brick in _bricks)
		{
			if(brick != null)
			{
				Destroy(brick.gameObject);
			}
		}
		_bricks.Clear();

		// The current brick may not be in _bricks (the roof, or a brick made with addToBricks
		// false), so it is destroyed separately.
		if(_currentBrick != null)
		{
			Destroy(_currentBrick.gameObject);
			_currentBrick = null;
		}
		_roof = null;
		_spawnPaused = false;

		// With the list cleared, the height is recomputed from active platforms alone.
		PickNextBrick();
		_UpdateHeight();
	}

	private bool _CanSpawn()
	{
		if(_spawnPaused || objectPrefabs == null || objectPrefabs.Length == 0)
		{
			return false;
		}

		string state = Singleton<StateManager>.Instance.state;
		// Spawning happens only in the INTRO and GAME states; in any other state the slot stays
		// empty.
		return state == "INTRO" || state == "GAME";
	}

	private Vector3 _GetSpawnPosition()
	{
		// Counts bricks still in the air too. Example: top 3.2, minTowerHeight 5 and
		// brickSpawnOffset 4 give a spawn height of 9; a tower top of 12 gives 16.
		float height = CalculateHeight(true);
		if(height < Singleton<SettingsManager>.Instance.minTowerHeight)
		{
			height = Singleton<SettingsManager>.Instance.minTowerHeight;
		}
		height += Singleton<SettingsManager>.Instance.brickSpawnOffset;

		return new Vector3(_SPAWN_X, height, _SPAWN_Z);
	}

	// The current brick has landed: it stays in the world and the next one may spawn
	private void _ReleaseCurrentBrick()
	{
		Brick brick = _currentBrick;
		_currentBrick = null;

		// The roof and bricks made with addToBricks false join _bricks only here.
		if(!_bricks.Contains(brick))
		{
			_bricks.Add(brick);
		}

		if(brick == _roof)
		{
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ROOF_PLACED, brick));
		}
	}

	private void _DropBrick(Brick brick)
	{
		// Captured before the slot is cleared, because the roof case below needs it.
		bool wasCurrent = brick == _currentBrick;
		if(wasCurrent)
		{
			_currentBrick = null;
		}
		_bricks.Remove(brick);

		if(brick == _roof)
		{
			// A roof that misses still ends the round; one that was placed has ended it already
			if(wasCurrent)
			{
				Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ROOF_PLACED, brick));
			}
		}
		else
		{
			// A placed brick that falls off counts as BRICK_DROPPED; one that never landed counts
			// as BRICK_DISCARDED.
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(brick.placed ? GameEvent.BRICK_DROPPED : GameEvent.BRICK_DISCARDED, brick));
		}
		Destroy(brick.gameObject);
	}

	#endregion

	#region Tower

	// The top of the tower: the platforms and the bricks that were placed (includeUnplaced: every brick but the current one)
	public float CalculateHeight(bool includeUnplaced)
	{
		// Starts at 0, so with no active platforms and no counted bricks the height is 0;
		// otherwise the highest GetRealHeight wins, and the current brick is always skipped.
		float height = 0f;

		foreach(Platform platform in _platforms)
		{
			if(platform != null && platform.gameObject.activeInHierarchy)
			{
				height = Mathf.Max(height, platform.GetRealHeight());
			}
		}

		foreach(Brick brick in _bricks)
		{
			if(brick != null && brick != _currentBrick && (brick.placed || includeUnplaced))
			{
				height = Mathf.Max(height, brick.GetRealHeight());
			}
		}

		return height;
	}

	// A checkpoint was reached: the tower solidifies from the bottom up
	public void FreezeBricks(float size)
	{
		float speed = Singleton<SettingsManager>.Instance.checkpointSpeedPerSecond;
		float duration = size / speed;
		// The sweep covers the top size units at checkpointSpeedPerSecond. Example: size 6, speed
		// 2, top 20 give start 14 and duration 3. A brick with its bottom at 17 freezes after 1.5
		// s, one at 10 at once, and one at 25 after 3 s.
		float startHeight = CalculateHeight(false) - size;

		foreach(Brick brick in _bricks)
		{
			if(brick != null && brick.placed && !brick.frozen)
			{
				brick.freezeWithDelay(Mathf.Clamp((brick.GetRealBottom() - startHeight) / speed, 0f, duration));
			}
		}

		// Fires after the longest possible delay; Reset cancels it.
		Invoke("_HandleBricksSolidified", duration);
	}

	public void AddPlatform(Platform platform)
	{
		if(!_platforms.Contains(platform))
		{
			_platforms.Add(platform);
		}
	}

	public void RemovePlatform(Platform platform)
	{
		_platforms.Remove(platform);
	}

	private void _UpdateHeight()
	{
		float height = CalculateHeight(false);
		// The var is written only on a change, not every frame.
		if(height != Singleton<VarManager>.Instance.GetVar<float>("Height"))
		{
			Singleton<VarManager>.Instance.SetVar<float>("Height", height);
		}
	}

	private void _HandleBricksSolidified()
	{
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.CHECKPOINT_SOLIDIFIED));
	}

	// A label follows each falling brick until it stops falling
	private void _UpdateDangerLabels()
	{
		// Bricks are checked in list order, and the walk stops as soon as three labels exist, so
		// earlier-added falling bricks get labels first.
		foreach(Brick brick in _bricks)
		{
			if(labelCount >= _MAX_DANGER_LABELS)
			{
				return;
			}

			if(brick != null && !brick.hasLabel && brick.IsFalling())
			{
				// Labels are parented under the object named Top, and each positions itself in its
				// Start.
				GameObject label = Singleton<ResourceManager>.Instance.InstantiateByName("DANGER_LABEL", Vector3.zero, GameObject.Find("Top"));
				DangerLabelBehaviour dangerLabel = label.GetComponent<DangerLabelBehaviour>();
				dangerLabel.brickManager = this;
				dangerLabel.brick = brick;
				brick.hasLabel = true;
				labelCount++;
			}
		}
	}

	#endregion

	#region Roof

	// The round is over: the brick in the air goes before the roof comes
	public void PrepareRoofSpawn()
	{
		if(_currentBrick != null)
		{
			Singleton<ResourceManager>.Instance.InstantiateByName("POOF", _currentBrick.transform.position, null);
			// RemoveBrick clears the slot, so SpawnRoof can take it and Update spawns no normal
			// brick in the meantime.
			RemoveBrick(_currentBrick);
		}
	}

	// The selected house's roof falls as the last brick; ROOF_PLACED when it lands
	public void SpawnRoof()
	{
		Vector3 position = _GetSpawnPosition();
		// The prefab name is the SelectedHouse var followed by _ROOF.
		GameObject roofObject = Singleton<ResourceManager>.Instance.InstantiateByName(Singleton<VarManager>.Instance.GetVar<string>("SelectedHouse") + "_ROOF", position, null);
		roofObject.transform.position = position;

		_roof = roofObject.GetComponent<Roof>();
		// As the current brick, the roof is controlled, released or dropped by Update like any
		// brick, and no new brick spawns while it is held.
		_currentBrick = _roof;
		_roof.SetUnderControl();

		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ROOF_SPAWNED, _roof));
	}

	#endregion

	#region Event handlers

	private void _HandleBrickPlaced(BaseEvent evt)
	{
		Brick brick = evt.data as Brick;
		// A BRICK_PLACED event for any brick other than the current one is ignored.
		if(brick != null && brick == _currentBrick)
		{
			_ReleaseCurrentBrick();
		}
	}

	private void _HandlePhysicsPausedChanged(BaseEvent evt)
	{
		// Applied only to placed bricks; the current brick and bricks not yet placed are left
		// unchanged.
		bool paused = Singleton<VarManager>.Instance.GetVar<bool>("PHYSICS_PAUSED");
		foreach(Brick brick in _bricks)
		{
			if(brick != null && brick.placed)
			{
				brick.physicsPaused = paused;
			}
		}
	}

	#endregion
}
