/*
 * Tracks the level index stored in the shared "TowerLevel" variable and levels up when the
 * "Height" variable reaches the current level's required height. Levels are appended with
 * AddTowerLevel. Indexes past the end reuse the last entry, with its height raised by loopIncrease
 * for each extra loop. A level up raises counters, freezes bricks and publishes the next level's
 * height as "CheckpointHeight"; a later level-up-completed event may grant one health point. The
 * object survives scene loads and subscribes to events in Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TowerLevelManager : Singleton<TowerLevelManager>
{
	/// <summary>
	/// Must hold at least one level before any index past its end is read, because looped levels
	/// copy the last entry.
	/// </summary>
	private List<TowerLevel> _towerLevels = new List<TowerLevel>();
	
	// Constructor
	void Awake() 
	{
		GameObject.DontDestroyOnLoad(transform.gameObject);
		_AddEventListeners();
	}
	
	void OnDestroy()
	{
		_RemoveEventListeners();
	}
	
	private void _AddEventListeners()
	{
		Singleton<EventManager>.Instance.AddEventListener("Height", _HandleHeightChanged);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.TUTORIAL_COMPLETE, _HandleTutorialComplete);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.TOWER_LEVEL_UP_COMPLETED, _HandleLevelUpCompleted);
	}
	
	private void _RemoveEventListeners()
	{
		if(Singleton<EventManager>.exists) 
		{
			Singleton<EventManager>.Instance.RemoveEventListener("Height", _HandleHeightChanged);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.TUTORIAL_COMPLETE, _HandleTutorialComplete);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.TOWER_LEVEL_UP_COMPLETED, _HandleLevelUpCompleted);
		}
	}
	
	public void AddTowerLevel(TowerLevel towerLevel) 
	{
		_towerLevels.Add(towerLevel);
	}
	
	public void Reset() 
	{
		// Going back to index 0 then refreshes the checkpoint height, still subject to the
		// tutorial hold.
		Singleton<VarManager>.Instance.SetVar<int>("TowerLevel", 0);
		_UpdateTowerLevel();
	}
	
	private void _HandleTutorialComplete(BaseEvent evt)
	{
		// Publishes the real checkpoint height directly, without the tutorial check that
		// _UpdateTowerLevel applies.
		_DoUpdateTowerLevel();
	}
	
	private void _UpdateTowerLevel() {
		// If still in tutorial, use very big checkpoint height
		if(
			Singleton<StateManager>.Instance.state == "INTRO" 
			&& Singleton<TutorialsManager>.Instance.hasActiveTutorial
			&& !Singleton<TutorialsManager>.Instance.currentTutorial.checkpointsEnabled
		) 
		{
			// 9999 keeps the checkpoint out of reach while the active tutorial has checkpoints
			// turned off.
			Singleton<VarManager>.Instance.SetVar<float>("CheckpointHeight", 9999);
		}
		else 
		{
			_DoUpdateTowerLevel();
		}
	}
	
	private void _DoUpdateTowerLevel() {
		// Update checkpoint height. 
		if(_currentLevel != null) 
		{
			Singleton<VarManager>.Instance.SetVar<float>("CheckpointHeight", _currentLevel.heightNeeded);
		}
		else
		{
			Singleton<VarManager>.Instance.SetVar<float>("CheckpointHeight", 0);
		}
	}
	
	private void _HandleHeightChanged(BaseEvent evt) 
	{		
		// Hack: If still in tutorial just ignore updating towerlevels to prevent level ups.
		if(
			Singleton<StateManager>.Instance.state == "INTRO" 
			&& Singleton<TutorialsManager>.Instance.hasActiveTutorial
			&& !Singleton<TutorialsManager>.Instance.currentTutorial.checkpointsEnabled
		) 
		{
			return;
		}
		
		// Level ups happen only in the GAME and INTRO states.
		if(_currentLevel == null || (Singleton<StateManager>.Instance.state != "GAME" && Singleton<StateManager>.Instance.state != "INTRO")) 
		{
			return;
		}
		
		float currentLevelHeight = _currentLevel.heightNeeded;
		float prevLevelHeight = 0;
		if(_prevLevel != null) 
		{
			prevLevelHeight = _prevLevel.heightNeeded;
		}
		
		float height = Singleton<VarManager>.Instance.GetVar<float>("Height");
		if(height >= currentLevelHeight)
		{
			// The size is the height span of the level just finished: with heights 10 and 25 at
			// index 1 it is 15, and at index 0 the previous height counts as 0. One height event
			// raises at most one level, even if the height has passed several.
			float size = currentLevelHeight - prevLevelHeight;
			_LevelUp(size);
		}
	}
	
	private void _LevelUp(float size) 
	{
		// Level up
		Singleton<VarManager>.Instance.AddToVar<int>("TowerLevel", 1);
		
		// Event for tutorial
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.CHECKPOINT_REACHED));
		
		// Increase checkpoint count
		Singleton<VarManager>.Instance.AddToVar<int>("Checkpoints", 1);
		
		// Level up reward is reached. Reset the coins earned counter.
		Singleton<VarManager>.Instance.SetVar<int>("CoinsEarnedInCheckpoins", 0);
		
		// Freeze the bricks
		Singleton<BrickManager>.Instance.FreezeBricks(size);
		
		// Update active checkpoint
		_UpdateTowerLevel();
	}
	
	/**
	 * After level up popup completion, give extra life if possible
	 */
	private void _HandleLevelUpCompleted(BaseEvent evt) 
	{
		// If ingame and not intro tutorial
		if(Singleton<StateManager>.Instance.state == "GAME" || Singleton<StateManager>.Instance.state == "INTRO") 
		{
			// Grants exactly one health point, and only when health is below its maximum and
			// UpgradableHealth is at least 1.
			if(
				Singleton<VarManager>.Instance.GetVar<int>("Health") < Singleton<VarManager>.Instance.GetVar<int>("MaxHealth")
				&& Singleton<VarManager>.Instance.GetVar<int>("UpgradableHealth") >= 1
			) 
			{
				// Inform about extra life for tutorials
				Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.EXTRA_LIFE));
			
				Singleton<VarManager>.Instance.AddToVar<int>("Health", 1);
			}
		}
	}
	
	public int GetCurrentCoinReward() 
	{
		return _currentLevel.coinReward;
	}
	
	public bool IsLoopingLevel()
	{
		// True once the index is at or past the defined levels, meaning the current level is a
		// looped one.
		return Singleton<VarManager>.Instance.GetVar<int>("TowerLevel") >= _towerLevels.Count;
	}

	private TowerLevel _currentLevel
	{
		get
		{
			// Read from the variable on every access; for a looped index this builds a new
			// TowerLevel object each time.
			return _GetLevelByIndex(Singleton<VarManager>.Instance.GetVar<int>("TowerLevel"));
		}
	}
	
	private TowerLevel _prevLevel 
	{
		get
		{
			// At index 0 this is -1, so null is returned and callers treat the previous height as
			// 0.
			int index = Singleton<VarManager>.Instance.GetVar<int>("TowerLevel") - 1;
			if(index < _towerLevels.Count && index >= 0) 
			{
				return _towerLevels[index];
			}
			
			if(index >= 0) 
			{
				return _CreateLoopedTowerLevel(index);
			}
			return null;
		}
	}
	
	private TowerLevel _GetLevelByIndex(int index) 
	{
		if(index < _towerLevels.Count) 
		{
			return _towerLevels[index];
		}
		return _CreateLoopedTowerLevel(index);
	}
	
	private TowerLevel _CreateLoopedTowerLevel(int level) 
	{
		// With 5 defined levels, index 5 is loop 1 and index 6 is loop 2. The height is the last
		// height plus loop times loopIncrease, for example 100 + 2 * 20 = 140. The reward is
		// copied from the last level, and the new level's own loopIncrease is 0.
		int loop = level - _towerLevels.Count + 1;
		
		TowerLevel originalLevel = _towerLevels[_towerLevels.Count-1];
		
		TowerLevel fakeLevel = new TowerLevel("LEVEL_LOOP" + loop, originalLevel.heightNeeded + (loop * originalLevel.loopIncrease), originalLevel.coinReward);
		return fakeLevel;
	}
	
	public List<int> GetTowerLevelHeights(int maxHeight) 
	{
		List<int> heights = new List<int>();
		
		int height = 0;
		int index = 0;
		
		// Collects heights in order up to and including the first one that reaches maxHeight:
		// heights 10, 25, 40 with maxHeight 30 give [10, 25, 40]. A maxHeight of 0 or less gives
		// an empty list.
		while(height < maxHeight) 
		{
			TowerLevel currentLevel = _GetLevelByIndex(index);
			
			heights.Add(currentLevel.heightNeeded);
			height = currentLevel.heightNeeded;
			
			index++;
		}
		
		return heights;
	}
}
