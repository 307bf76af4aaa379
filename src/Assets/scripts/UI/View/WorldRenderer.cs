/*
 * Draws a world's house with an optional lock: locked shows the lock and chains over gray house
 * sprites, unlocked hides the lock and tints the sprites white. _Init runs lazily on the first
 * Start or world assignment and splits child sprites into lock parts and house sprites to tint.
 * PlayUnlockAnimation resets to the locked look, then a chain of Invoke timers hides one chain
 * every 0.1 s, poofs the lock body, fades the house from gray to white, and finally marks the
 * world's unlock as shown and dispatches WORLD_UNLOCKED.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class WorldRenderer : MonoBehaviour {
	private World _world;
	private bool _initialized = false;

	private GameObject _lock;
	private GameObject _lockBody;
	/// <summary>
	/// Index of the next chain for _DestroyLockChain to hide.
	/// </summary>
	private int currentLockChainIndex = 0;

	private Color LOCKED_COLOR = new Color(0.5f,0.5f,0.5f);
	private Color UNLOCKED_COLOR = new Color(1f,1f,1f);
	private List<tk2dBaseSprite> _colorSprites = new List<tk2dBaseSprite>();
	private List<GameObject[]> _lockChains = new List<GameObject[]>();

	public World world{
		get{ return _world; }
		set{
			_world = value;
			
			// Uses unlocked alone, whereas UpdateUnlockedState also requires unlockShown.
			_UpdateUnlockedState(_world.unlocked); 
		}
	}

	// Use this for initialization
	void Start () {
		if(!_initialized) _Init();
	}

	private void _Init(){
		List<GameObject> lockContainers = new List<GameObject>();
		
		// Get house lock
		_lock = ZentaVel.FindChildByName(gameObject, "Lock");
		
		if(_lock != null){
			_lockBody = ZentaVel.FindChildByName(_lock, "Body");

			// Looks up Chain01, Chain02 and so on and stops at the first missing name; count 10
			// would build "Chain010".
			int count = 1;
			GameObject chain;
			do {
				chain = ZentaVel.FindChildByName(_lock, "Chain0" + count++); 
				if(chain != null){
					GameObject[] chainLinks = ZentaVel.GetChildGameObjects(chain, "ChainPart");
					_lockChains.Add(chainLinks);
					lockContainers.Add(chain);
					lockContainers.AddRange(chainLinks);
				}
			} while (chain != null); 
		}
		
		List<tk2dBaseSprite> allSprites = ZentaVel.GetComponentsInChildrenRecursively<tk2dBaseSprite>(gameObject);
		foreach(tk2dBaseSprite sprite in allSprites){
			GameObject spriteGO = sprite.gameObject;

			// Skip given sprites
			if(spriteGO == _lock || spriteGO == _lockBody) continue;

			bool isChain = false;
			// Chains and their links are excluded from house tinting too.
			foreach(GameObject lockContainer in lockContainers){
				if(spriteGO == lockContainer){
					isChain = true;
					break;
				}
			}

			if(!isChain){
				_colorSprites.Add(sprite);
			}
		}

		_initialized = true;
	}

	public void PlayUnlockAnimation(){
		_UpdateUnlockedState(false);

		// destroy chain
		currentLockChainIndex = 0;

		// The chain removal starts 0.6 s after the lock is shown.
		Invoke("_DestroyLockChain", 0.6f);
	}

	public void UpdateUnlockedState(){
		// For display, a world counts as unlocked only once its unlock has been shown.
		_UpdateUnlockedState(world.unlocked && world.unlockShown);
	}

	private void _UpdateUnlockedState(bool unlocked){
		if(!_initialized) _Init();

		// unlock lock
		if(_lock != null){
			_lock.SetActive(!unlocked);
			_lockBody.SetActive(!unlocked);
            foreach(GameObject[] chain in _lockChains){
                foreach(GameObject chainLink in chain){
                    chainLink.SetActive(!unlocked);
                }
            }
		}

		// color house
		foreach(tk2dBaseSprite sprite in _colorSprites){
			if(unlocked){
				sprite.color = UNLOCKED_COLOR;
			} else {
				sprite.color = LOCKED_COLOR;
			}
		}
	}

	private void _DestroyLockChain(){
		// Each call hides one chain and schedules itself again 0.1 s later; with three chains they
		// vanish at 0.6, 0.7 and 0.8 s, the call at 0.9 s finds none left and schedules the body
		// for 1.1 s.
		if(currentLockChainIndex < _lockChains.Count){
			GameObject[] currentLockChain = _lockChains[currentLockChainIndex++];

			foreach(GameObject lockChain in currentLockChain) 
				lockChain.SetActive(false);

			Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.LOCK_CHAIN_DESTROY));

			Invoke("_DestroyLockChain", 0.1f);
		} else {
			Invoke("_DestroyLockBody", 0.2f);
		}
	}

	private void _DestroyLockBody(){
		// Spawns the POOF effect where the lock body stands.
		Singleton<ResourceManager>.Instance.InstantiateByName("POOF", _lockBody.transform.position);
		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.LOCK_BODY_DESTROY));
		_lockBody.SetActive(false);

		Invoke("_FadeInHouse", 0.1f);
	}

	private void _FadeInHouse(){
		Hashtable tweenValueArgs = new Hashtable();
		
		tweenValueArgs.Add("from", LOCKED_COLOR);
		tweenValueArgs.Add("to", UNLOCKED_COLOR);
		tweenValueArgs.Add("time", 0.3f);
		tweenValueArgs.Add("onupdate", "_HandleHouseColorUpdate");
		tweenValueArgs.Add("onupdatetarget", gameObject);
		tweenValueArgs.Add("oncomplete", "_HandleAnimationFinished");
		tweenValueArgs.Add("oncompletetarget", gameObject);

		iTween.ValueTo(gameObject, tweenValueArgs);
	}

	/// <summary>
	/// Receives the interpolated color on each tween update.
	/// </summary>
	private void _HandleHouseColorUpdate(Color currentColor){
		foreach(tk2dBaseSprite sprite in _colorSprites){
			sprite.color = currentColor;
		}
	}

	private void _HandleAnimationFinished(){
		// Setting this flag makes UpdateUnlockedState show the world as unlocked from now on.
		_world.unlockShown = true;

		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.WORLD_UNLOCKED));
	}
}
