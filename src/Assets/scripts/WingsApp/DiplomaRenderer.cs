/*
 * Builds and animates a diploma panel for one world. It lays out one star per unit of the shown
 * level's value and locks the stars the player has not yet earned. It plays an earn animation for
 * each new star. Shared EventManager events drive it: STAR_EARNED starts a star animation that
 * ends by dispatching STAR_SHOWN, SHOW_NEXT_STAR dispatches a request for the next star, and
 * LEVEL_UP_COMPLETED followed by CURTAIN_OPENED slides the panel out. The end of the slide-out
 * rebuilds the layout and slides the panel back in, and the end of the slide-in requests the next
 * star.
 */
using UnityEngine;
using System.Collections;
using WB.Missions;

/*
 * The purpose of this renderer is to show all the stars a player has earned in
 * a certain world. It also animates in and out when the level up occurs and during
 * game save and story mode transition.
 */
public class DiplomaRenderer : MenuItemRenderer {
	/// <summary>
	/// Signature of OnAnimatedOut, which is raised with no arguments after the slide-out tween
	/// ends.
	/// </summary>
	public delegate void DiplomaRendererStatusHandler();

	private UILabel _title;
	private UILabel _levelLabel;
	private UILabel _bricksLeft;
	private GameObject _starsContainer;
	/// <summary>
	/// Star components created by _UpdateLevel, in layout order: row by row, left to right.
	/// _HandleStarsEarnedChanged decides each star's lock state from its index here.
	/// </summary>
	private ArrayList _stars = new ArrayList();
	private GameObject _background;
	private GameObject _seal;
	/// <summary>
	/// Level whose stars are shown. When the world yields no level, _UpdateLevel returns before
	/// touching labels, stars or background.
	/// </summary>
	private WorldLevel _level;
	/// <summary>
	/// Resting x of the panel. It is read in _Init and again at the start of each slide-out, and
	/// the slide-in tweens back to it.
	/// </summary>
	private float _startX;
	private GameObject _backgroundContainer;
	/// <summary>
	/// Set only by SetData from a DiplomaItem. While it is null, worldName falls back to the
	/// SelectedWorld variable.
	/// </summary>
	private string _worldName;

	public event DiplomaRendererStatusHandler OnAnimatedOut;

	/// <summary>
	/// False when no Seal child was found, as well as when the seal is hidden.
	/// </summary>
	public bool sealVisible {
		get
		{
			return _seal != null && _seal.activeSelf;
		}
	}

	public string worldName
	{
		get
		{
			if (_worldName == null)
				return Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld");
			else
				return _worldName;
		}
	}

	/// <summary>
	/// Child lookups come first because the listeners and _UpdateLevel write to these labels and
	/// containers. The early _HandleStarsEarnedChanged call runs while _stars is still empty, so
	/// the lock pass that counts is the one at the end of _UpdateLevel.
	/// </summary>
	override protected void _Init()
	{
		base._Init();

		_starsContainer = ZentaVel.FindChildByName(gameObject, "Stars");
		_title = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "Label");
		_levelLabel = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "Seal/LevelCountLabel");
		_backgroundContainer = ZentaVel.FindChildByName(gameObject, "BackgroundContainer");
		_seal = ZentaVel.FindChildByName(gameObject, "Seal");

		Singleton<EventManager>.Instance.AddEventListener("BricksEarned", _HandleStarsEarnedChanged);
		Singleton<EventManager>.Instance.AddEventListener(MissionEvent.STAR_EARNED, _HandleStarEarned);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.SHOW_NEXT_STAR, _HandleShowNextStar);
		_HandleStarsEarnedChanged(null);

		// Captured before any tween moves the panel, so it holds the layout position.
		_startX = gameObject.transform.localPosition.x;

		Singleton<EventManager>.Instance.AddEventListener(GameEvent.LEVEL_UP_COMPLETED, _HandleLevelUpCompleted);

		_UpdateLevel();
	}

	/// <summary>
	/// Any other item type keeps the previous world name, and the layout is rebuilt either way.
	/// </summary>
	override public void SetData(DataItem item)
	{
		if (item is DiplomaItem)
			_worldName = ((DiplomaItem)item).worldName;

		_UpdateLevel();
	}

	/// <summary>
	/// The exists guards let teardown run after the singletons are gone. CURTAIN_OPENED is removed
	/// here because it stays subscribed between a level-up and the next curtain opening.
	/// </summary>
	override protected void _Cleanup()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener("BricksEarned", _HandleStarsEarnedChanged);
			Singleton<EventManager>.Instance.RemoveEventListener(MissionEvent.STAR_EARNED, _HandleStarEarned);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.SHOW_NEXT_STAR, _HandleShowNextStar);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CURTAIN_OPENED, _HandleCurtainOpened);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.LEVEL_UP_COMPLETED, _HandleLevelUpCompleted);
			// Temporarily, while doing renderer disable after world loading refactoring
			Singleton<EventManager>.Instance.RemoveEventListener("SelectedWorld", _HandleWorldChange);
		}
		if(Singleton<WizardLevelManager>.exists)
		{
			Singleton<WizardLevelManager>.Instance.waitForLevelUpAnimation = false;
		}

		// Drops slides queued through Invoke so that none of them fires after cleanup.
		CancelInvoke("_AnimateIn");
		CancelInvoke("_AnimateOut");
	}
		
	/// <summary>
	/// Rebuilds the layout and starts the slide-in at once, without the 0.4 s delay that AnimateOut
	/// uses.
	/// </summary>
	public void ShowNextLevel()
	{
		_UpdateLevel();

		_AnimateIn();
	}

	// Temporarily, while doing renderer disable after world loading refactoring
	private void _HandleWorldChange(BaseEvent evt)
	{
		_UpdateLevel();
	}

	/// <summary>
	/// Reads the world's mastery level from a variable named after the world. When it equals
	/// finalWorldLevel, the previous level is shown with every star created unlocked. Otherwise the
	/// current level is shown with the stars created locked, and the closing
	/// _HandleStarsEarnedChanged call unlocks the earned ones.
	/// </summary>
	private void _UpdateLevel()
	{
		string worldname = this.worldName;
		World world = Singleton<WorldManager>.Instance.GetWorldByName(worldname);
		int masteryLevel = Singleton<VarManager>.Instance.GetVar<int>(worldname);
		bool finalLevelReached = masteryLevel == Singleton<SettingsManager>.Instance.finalWorldLevel;
		if (finalLevelReached) {
			_level = world.previousLevel;
		} else {
			_level = world.currentLevel;
		}
		if(_level == null)
		{
			return;
		}

		float levelValue = _level.levelValue;

		// Mastery 0 puts the world name before the diploma title; any higher mastery puts the
		// master title before the world name.
		if(masteryLevel == 0) {
			_title.text = world.GetName() + " " + Singleton<LanguageManager>.Instance.GetById("DIPLOMA_TITLE");
		} else {
			_title.text = Singleton<LanguageManager>.Instance.GetById("MASTER_TITLE") + " " + world.GetName();
		}

		// Reset all the stars
		foreach(Star s in _stars)
		{
			if(s != null)
			{
				Destroy(s.gameObject);
			}
		}

		// The old stars were destroyed just above, so repeated calls replace the stars instead of
		// stacking them.
		_stars = new ArrayList();

		// Create new stars
		float totalValueLeft = levelValue;
		// Example: levelValue 9 gives 2 rows. Row 0 takes min(9, ceil(4.5)) = 5 stars and row 1
		// takes min(4, 5) = 4. A levelValue of 6 or less gives a single row.
		float rows = levelValue > 6 ? 2 : 1;
		for (int row = 0; row < rows; row ++)
		{
			float starsPerRow = Mathf.Min(totalValueLeft, Mathf.Ceil(levelValue / rows));
			totalValueLeft -= starsPerRow;
			// Stars are 45 apart, and the row starts half its width to the left. With 5 stars the
			// offset is -112.5, so x runs from -112.5 to 67.5. A single star sits at 0.
			float starOffset = starsPerRow > 1 ? -(starsPerRow / 2) * 45 : 0;
			// Hack to let diploma look better on 20111002_Expansion_Cave
			if(row > 0 && levelValue % 2 == 0)
			{
				starOffset += 25;
			}
			
			// With 2 rows rowOffset is 45, which puts row 0 at y 45 and row 1 at y 0. A single row
			// sits at y 22.5.
			float rowOffset = 45 * rows / 2; // Same as diploma height divided by two
			for (int i = 0; i < starsPerRow; i++)
			{
				GameObject starObject = NGUITools.AddChild(_starsContainer, Singleton<ResourceManager>.Instance.GetByName("STAR"));
				ZentaVel.SetLayerRecursively(starObject, gameObject.layer);
				Star star = starObject.GetComponent<Star>();
				star.locked = !finalLevelReached;
	
				starObject.transform.localPosition = new Vector3(i * 45 + starOffset, -row * 45 + rowOffset, 0f);
				_stars.Add(star);
			}
		}

		if (_background != null) {
			Destroy (_background);
		}
		// The prefab name is suffixed with the level id. The previous background is destroyed
		// first, so only one exists at a time.
		_background = NGUITools.AddChild(_backgroundContainer, Singleton<ResourceManager>.Instance.GetByName("DIPLOMA_BACKGROUND"+_level.id));

		// The seal appears only above mastery 0, and the label text key is chosen by the mastery
		// number.
		_seal.SetActive(masteryLevel > 0);
		_levelLabel.text = Singleton<LanguageManager>.Instance.GetById("DIPLOMA_LABEL"+masteryLevel);	
		_HandleStarsEarnedChanged(null);
	}

	/// <summary>
	/// Dispatches STAR_EARNED_COMPLETE with no data. It is called after the slide-in completes and
	/// whenever SHOW_NEXT_STAR arrives.
	/// </summary>
	private void _CallNextStar()
 	{
 		// Dispatch the event for a new star to be shown.
 		Singleton<EventManager>.Instance.DispatchEvent(new MissionEvent(MissionEvent.STAR_EARNED_COMPLETE, null));
 	}

	/// <summary>
	/// Short 0.3 s linear jitter of the whole panel, played when a new star lands.
	/// </summary>
	private void _ShakeDiploma()
	{
		Hashtable iTweenArgs = new Hashtable();
		iTweenArgs.Add("time", 0.3f);
		iTweenArgs.Add("amount", new Vector3(0.01f, 0.01f, 0));
		iTweenArgs.Add("easetype", "linear");

		iTween.ShakePosition(this.gameObject, iTweenArgs);
	}


	/// <summary>
	/// Unlocks the first N stars, where N is the world's BricksEarned variable minus the level's
	/// startValue. Stars at index N and beyond are locked. Example: 12 earned with startValue 10
	/// unlocks stars 0 and 1. With no stars the loop body never runs, so _level is not read.
	/// </summary>
	private void _HandleStarsEarnedChanged(BaseEvent evt)
	{
		for (int i = 0; i < _stars.Count; i++)
		{
			Star star = _stars[i] as Star;
			if (star != null)
			{
				star.locked = i >= (Singleton<VarManager>.Instance.GetVar<int>(worldName + "BricksEarned") - _level.startValue);
			}
		}
	}

	/// <summary>
	/// Missions of other worlds are ignored. The animated star is placed at the first locked slot,
	/// or at the origin when no slot is locked. It then grows from 0 to 2.5 while spinning 720
	/// degrees over 0.3 s. CREATE_STAR is dispatched right away, not when the animation ends.
	/// </summary>
	private void _HandleStarEarned(BaseEvent evt)
	{
		Mission mission = (Mission) evt.data;
		if (mission.worldName != worldName) return;
		
		// Get the position of the next active star. The star is shown at the same position.
		Vector3 position = new Vector3();
		foreach(Star s in _stars)
		{
			if(s.locked)
			{
				position = s.gameObject.transform.localPosition;
				break;
			}
		}

		// Setting the position to a higher z Value, 0 is the same z as the stars, 
		// making it lock more like its located on top of the diploma
		position.z = -4;

		// Start animating the new star in
		GameObject newStarObject = NGUITools.AddChild(_starsContainer, Singleton<ResourceManager>.Instance.GetByName("STAR"));
		ZentaVel.SetLayerRecursively(newStarObject, gameObject.layer);
		newStarObject.transform.localPosition = position;
		newStarObject.transform.localScale = new Vector3(0, 0, 0);

		Hashtable iTweenArgs = new Hashtable();
		iTweenArgs.Add("time", 0.3f);
		iTweenArgs.Add("islocal", true);
		
		iTweenArgs.Add("easetype", iTween.EaseType.easeOutQuad);
		iTweenArgs.Add("scale" , new Vector3(2.5f, 2.5f, 2.5f));

		iTween.ScaleTo(newStarObject, iTweenArgs);

		iTweenArgs = new Hashtable();
		iTweenArgs.Add("time", 0.3f);
		iTweenArgs.Add("islocal", true);
		iTweenArgs.Add("easetype", iTween.EaseType.easeOutQuad);
		iTweenArgs.Add("oncomplete", "_handleStarRotatedDone");
		iTweenArgs.Add("oncompleteparams", newStarObject);
		iTweenArgs.Add("oncompletetarget", gameObject);
		iTweenArgs.Add("rotation" , new Vector3(0, 0, 720));
		// The rotation tween carries the completion callback, so the next stage starts when the
		// spin ends.
		iTween.RotateTo(newStarObject, iTweenArgs);
		Singleton<EventManager>.Instance.DispatchEvent(new MissionEvent(MissionEvent.CREATE_STAR, null));
	}

	/// <summary>
	/// Second stage: shrinks the star from 2.5 back to 1 over 0.1 s, then passes it on to
	/// _HandleStarEarnedDone.
	/// </summary>
	private void _handleStarRotatedDone(GameObject newStarObject)
	{
		Hashtable iTweenArgs = new Hashtable();
		iTweenArgs.Add("time", 0.1f);
		iTweenArgs.Add("islocal", true);
		iTweenArgs.Add("easetype", iTween.EaseType.easeInQuad);
		iTweenArgs.Add("oncomplete", "_HandleStarEarnedDone");
		iTweenArgs.Add("oncompleteparams", newStarObject);
		iTweenArgs.Add("oncompletetarget", gameObject);
		iTweenArgs.Add("scale", new Vector3(1f, 1f, 1f));
		iTween.ScaleTo(newStarObject, iTweenArgs);
	}

	/// <summary>
	/// Final stage: shakes the panel, plays a particle burst and a smoke sprite at the star's spot,
	/// removes the animated star and dispatches STAR_SHOWN. The locked slot underneath is left as
	/// it is; only _HandleStarsEarnedChanged changes lock states.
	/// </summary>
	private void _HandleStarEarnedDone(GameObject newStarObject)
	{
		_ShakeDiploma();

		// Setting the media particle position to a higher z Value, 0 is the same z as the media. 
		// This will give it a animation more in front of the stars
		Vector3 mediaPosition = newStarObject.transform.localPosition;
		// A z of -10 draws the effects in front of the stars, which sit at 0, and in front of the
		// animated star at -4.
		mediaPosition.z = -10;

		string resource = Singleton<ResourceManager>.Instance.GetResourceByName("STAR_PARTICLE_DIPLOMA");
		// The effects are parented to the star's container, not the star, so they survive the
		// Destroy below.
		GameObject starParticle = NGUITools.AddChild(newStarObject.transform.parent.gameObject, (GameObject)Resources.Load(resource, typeof(GameObject)));

		GameObject smokeBackground = Singleton<ResourceManager>.Instance.InstantiateByName("STAR_POOF", Vector3.zero, newStarObject.transform.parent.gameObject);
		smokeBackground.transform.localPosition = mediaPosition;
		smokeBackground.transform.localScale = new Vector3(20, 20, 1);

		starParticle.transform.localPosition = mediaPosition;
		starParticle.layer = LayerMask.NameToLayer("Top GUI");
		starParticle.GetComponent<ParticleSystem>().Play();

		Destroy(newStarObject);

		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.STAR_SHOWN, null));
	}

	private void _HandleShowNextStar(BaseEvent evt)
	{
		_CallNextStar();
	}

	/// <summary>
	/// CURTAIN_OPENED is subscribed only after a level-up, so the slide-out follows the first
	/// curtain opening after that level-up.
	/// </summary>
	private void _HandleLevelUpCompleted(BaseEvent evt)
	{
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.CURTAIN_OPENED, _HandleCurtainOpened);
	}

	private void _HandleCurtainOpened(BaseEvent evt)
	{
		// Unsubscribes itself, so each level-up causes at most one slide-out.
		Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CURTAIN_OPENED, _HandleCurtainOpened);
		
		AnimateOut();
	}

	// Call this function to animate the diploma in
	private void AnimateIn()
	{
		// Delays the slide-in by 0.4 s through Invoke, which _Cleanup can cancel.
		Invoke("_AnimateIn", 0.4f);
	}
	
	/// <summary>
	/// Jumps the panel 650 units left of its resting x, then tweens it back with an overshooting
	/// ease over 0.6 s. The tween ignores the time scale.
	/// </summary>
	private void _AnimateIn()
	{
		Vector3 position = this.gameObject.transform.localPosition;
		position.x = _startX - 650;
		this.gameObject.transform.localPosition = position;
		Hashtable iTweenArgs = new Hashtable();
		iTweenArgs.Add("time", 0.6f);
		iTweenArgs.Add("islocal", true);
		iTweenArgs.Add("ignoretimescale", true);
		iTweenArgs.Add("x", _startX);
		iTweenArgs.Add("easetype", iTween.EaseType.easeOutBack);
		iTweenArgs.Add("oncomplete", "_HandleAnimateInComplete");
		iTweenArgs.Add("oncompletarget", this.gameObject);
		iTween.MoveTo(this.gameObject, iTweenArgs);

		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.SHOW_DIPLOMA, null, 0f));
	}

	private void _HandleAnimateInComplete()
	{
		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.SHOW_DIPLOMA_COMPLETE, null, 0f));

		_CallNextStar();
	}

	// Call this function to animate the diploma out
	public void AnimateOut()
	{
		// Delays the slide-out by 0.4 s through Invoke, which _Cleanup can cancel.
		Invoke("_AnimateOut", 0.4f);
	}

	private void _AnimateOut()
	{
		// Re-reads the resting x from the current position, so the following slide-in returns to
		// this spot before the panel moves 650 units right.
		_startX = transform.localPosition.x;
		Hashtable iTweenArgs = new Hashtable();
		iTweenArgs.Add("time", 0.6f);
		iTweenArgs.Add("islocal", true);
		iTweenArgs.Add("ignoretimescale", true);
		iTweenArgs.Add("x", _startX + 650);
		iTweenArgs.Add("easetype", iTween.EaseType.easeInBack);
		iTweenArgs.Add("oncomplete", "_HandleAnimateOutComplete");
		iTweenArgs.Add("oncompletarget", this.gameObject);
		iTween.MoveTo(this.gameObject, iTweenArgs);

		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.HIDE_DIPLOMA, null, 0f));
	}

	/// <summary>
	/// The next level is laid out and its slide-in started before any OnAnimatedOut subscriber
	/// runs.
	/// </summary>
	private void _HandleAnimateOutComplete()
	{
		ShowNextLevel();

		if (OnAnimatedOut != null)
		{
			OnAnimatedOut();
		}
	}
}
