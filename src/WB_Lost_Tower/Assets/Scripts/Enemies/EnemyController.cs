/*
 * Plays an enemy's on-screen sequence with iTween tweens and tk2d animations, reporting stages by
 * C# events and EnemyEvents on EventManager. StartFeedForward slides the enemy from x -15 to -5.8
 * and starts a hover. StartCast plays the cast clip: its animation event fires OnCastExecuteStart,
 * draws lightning from the current brick to the enemy and shows effects, and clip completion
 * returns to idle and fires OnCastDone. StartLaughing moves the enemy out a second later and ends
 * with OnMoveOutDone. TransformForIntro and TransformAfterIntro enlarge, lift and tilt the enemy
 * and undo it again; subclasses set the clip names in _Init and may change how lightning is made.
 */
using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour
{
	public delegate void EnemyEventHandler();
	public event EnemyEventHandler OnFeedForwardDone;
	public event EnemyEventHandler OnCastDone;
	public event EnemyEventHandler OnMoveOutDone;
	public event EnemyEventHandler OnCastExecuteStart;
	public event EnemyEventHandler OnTransformForIntroDone;
	public event EnemyEventHandler OnTransformAfterIntroDone;

	/// <summary>
	/// Clip names played on the tk2dSpriteAnimator; subclasses overwrite them in _Init after
	/// base._Init.
	/// </summary>
	protected string _idleAnimationId = "EnemyWindIdle";
	protected string _castAnimationId = "EnemyWindCast";
	protected string _talkingAnimationId = "EnemyWindTalking";
	protected string _laughingAnimationId = "EnemyWindLaughing";

	private GameObject _castEffectObject;
	private GameObject _swooshEffectObject;

	/// <summary>
	/// At most one lightning object exists at a time: _CreateLightning destroys the previous one,
	/// and the cast's completion and OnDestroy remove it.
	/// </summary>
	protected GameObject _lightningObject;

	protected Vector3 _preIntroScale;
	protected Vector3 _introScale;
	protected Vector3 _preIntroPosition;
	protected Vector3 _introPosition;
	protected Vector3 _preIntroRotation;
	protected Vector3 _introRotation;
	/// <summary>
	/// Local x positions: the off-screen start and the casting spot.
	/// </summary>
	private float _startX = -15f;
	private float _castX = -5.8f;

    /// <summary>
    /// Seconds for both the slide in and the slide out.
    /// </summary>
    private float time = 0.7f;

    /// <summary>
    /// Intro pose: 1.3 times the scale, 2.5 units higher and 3 degrees more z rotation, reached in
    /// 0.5 seconds.
    /// </summary>
    private const float _INTRO_TRANSFORM_TIME = 0.5f;
    private const float _ENLARGED_SCALING_FACTOR = 1.3f;
    private const float _INTRO_OFFSET_Y = 2.5f;
    private const float _INTRO_ROTATION_OFFSET_Z = 3f;

	void Start()
    {
        _Init();
    }

    void OnDestroy()
    {
        if (_lightningObject != null)
        {
            Destroy(_lightningObject);
        }
    }

    protected virtual void _Init()
    {
        // The CastEffect child must exist; SwooshEffect is optional and checked for null.
        _castEffectObject = ZentaVel.FindChildByName(gameObject, "CastEffect");
        _castEffectObject.SetActive(false);

        _swooshEffectObject = ZentaVel.FindChildByName(gameObject, "SwooshEffect");
        if (_swooshEffectObject != null)
        {
            _swooshEffectObject.SetActive(false);
        }

        var pos = transform.localPosition;
        pos.x = _startX;
        // Starts off-screen at x -15 with y and z zeroed, mirrored on x.
        transform.localPosition = new Vector3(_startX, 0, 0);
        transform.localScale = new Vector3(-1, 1, 1);
        iTween.Init(gameObject);
    }

	/// <summary>
	/// Stops tweens, detaches the animation callbacks and cancels pending Invokes such as the
	/// delayed _MoveOut, so the stage events do not fire afterwards.
	/// </summary>
	public void Stop()	{
		iTween.Stop(gameObject);
		var animator = GetComponent<tk2dSpriteAnimator>();
        animator.AnimationCompleted = null;
        animator.AnimationEventTriggered = null;
		CancelInvoke();
	}

	#region MOVE IN

    public void StartFeedForward()
	{
		EventManager.Instance.DispatchEvent(new EnemyEvent(EnemyEvent.FEED_FORWARD_START));

        // The move must end by calling _FeedForwardDone for OnFeedForwardDone to fire; overrides
        // of _FeedForward have to keep that.
        _FeedForward();
    }

    protected virtual void _FeedForward()
    {
        _MoveRight();
    }

	protected void _FeedForwardDone()
	{
		AddIdleHover();
		EventManager.Instance.DispatchEvent(new EnemyEvent(EnemyEvent.FEED_FORWARD_STOP));
        if (OnFeedForwardDone != null)
		{
            OnFeedForwardDone();
        }
    }

	public void AddIdleHover()	{
		Hashtable hash = new Hashtable();
		// Hovers 0.5 above the current local y, ping-ponging every 0.8 s until iTween.Stop ends
		// it, as TransformForIntro and _MoveOut do.
		hash.Add("y", transform.localPosition.y + 0.5f);
		hash.Add("time", 0.8f);
		hash.Add("islocal", true);
		hash.Add("looptype", iTween.LoopType.pingPong);
		hash.Add("easetype", iTween.EaseType.easeInOutSine);
		iTween.MoveTo(gameObject, hash);
	}

	#endregion

	#region CAST SPELL

    public void StartCast()
    {
		EventManager.Instance.DispatchEvent(new EnemyEvent(EnemyEvent.CAST_START));
        _CastSpell();
    }

	protected void _CastDone()
	{
		EventManager.Instance.DispatchEvent(new EnemyEvent(EnemyEvent.CAST_STOP));
		if(OnCastDone != null)
			OnCastDone();
	}

    public virtual void StartLaughing()
    {
		EventManager.Instance.DispatchEvent(new EnemyEvent(EnemyEvent.LAUGH_START));
        var animator = GetComponent<tk2dSpriteAnimator>();
        animator.Play(_laughingAnimationId);

        // The laugh plays for one second before the exit; Stop cancels this Invoke.
        Invoke("_MoveOut", 1f);
    }

    protected void _MoveOutDone()
    {
        if (OnMoveOutDone != null)
        {
            OnMoveOutDone();
        }
    }

	private void _MoveRight()	{
		transform.localScale = new Vector3(-1, 1, 1);

		Hashtable hash = new Hashtable();
		hash.Add("x", _castX);
		hash.Add("time", time);
		hash.Add("islocal", true);
		hash.Add("easetype", "easeOutBack");
		// iTween calls _FeedForwardDone by name on this GameObject, so that name must match.
		hash.Add("oncomplete", "_FeedForwardDone");
		hash.Add("oncompletetarget", gameObject);
		iTween.MoveTo(gameObject, hash);		
	}

	private void _CastSpell()	{
		var animator = GetComponent<tk2dSpriteAnimator>();
		// Both callbacks are set before Play; each clears itself when it fires, so it runs once
		// per cast.
		animator.AnimationCompleted = _HandleCastAnimationCompleted;
        animator.AnimationEventTriggered = HandleAnimationEvent;
		animator.Play(_castAnimationId);
	}

    protected virtual void _CreateLightning()
    {
        _RemoveLightning();
		// Spawned at the origin with z 6. With no current brick, start keeps whatever the
		// Lightning component already holds.
		_lightningObject = ResourceManager.Instance.InstantiateByName("LIGHTNING", new Vector3(0, 0, 6), null);
		var lightning = _lightningObject.GetComponent<Lightning>();
		lightning.end = gameObject.transform.position;
        if (BrickManager.Instance.currentBrick != null)
        {
            lightning.start = BrickManager.Instance.currentBrick.transform.position;
        }

		EventManager.Instance.DispatchEvent(new EnemyEvent(EnemyEvent.LIGHTNING_START));
	}

    protected void _RemoveLightning()
    {
        if (_lightningObject != null)
        {
            Destroy(_lightningObject);
        }
    }

	private void _HandleCastAnimationCompleted(tk2dSpriteAnimator caller, tk2dSpriteAnimationClip currentClip)
	{
        caller.AnimationCompleted = null;
        // Order: the lightning goes, idle plays and the cast effect hides, then CAST_STOP and
        // OnCastDone fire.
        _RemoveLightning();
		SetNormalState();
		_CastDone();
    }

    private void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        // Only the first animation event in the cast clip triggers the spell, because the handler
        // removes itself.
        animator.AnimationEventTriggered = null;
		if (OnCastExecuteStart != null)
		{
			OnCastExecuteStart();
        }
        _CreateLightning();
        _ShowCastEffect();
    }

    private void _ShowCastEffect()
    {
        if (_castEffectObject != null)
        {
            _castEffectObject.SetActive(true);
        }

        if (_swooshEffectObject != null)
        {
            _swooshEffectObject.SetActive(true);
            var animator = _swooshEffectObject.GetComponent<tk2dSpriteAnimator>();
            // The swoosh hides itself when its own clip completes.
            animator.AnimationCompleted = _HandleSwooshAnimationCompleted;
            animator.Play();
        }
    }

    private void _HandleSwooshAnimationCompleted(tk2dSpriteAnimator caller, tk2dSpriteAnimationClip currentClip)
    {
        caller.AnimationCompleted = null;
        if (_swooshEffectObject != null)
        {
            _swooshEffectObject.SetActive(false);
        }
    }

	#endregion

    public void ShowTalking()
    {
        var animator = GetComponent<tk2dSpriteAnimator>();
        animator.Play(_talkingAnimationId);
    }

    #region INTRO TRANSFORMATIONS

    public void TransformForIntro()
    {
        // Stopping tweens ends the hover, so the pose captured below is wherever the enemy is now,
        // and TransformAfterIntro returns it exactly there.
        iTween.Stop(gameObject);

        _preIntroScale = transform.localScale;
        _introScale = _preIntroScale * _ENLARGED_SCALING_FACTOR;
        
        _preIntroPosition = transform.localPosition;
        _introPosition = transform.localPosition;
        _introPosition.y += _INTRO_OFFSET_Y;

        _preIntroRotation = transform.localEulerAngles;
        _introRotation = _preIntroRotation;
        _introRotation.z += _INTRO_ROTATION_OFFSET_Z;

        // Tweens a value from 0 to 1, and _HandleIntroTransformUpdate blends the stored poses by
        // it.
        Hashtable hash = new Hashtable();
        hash.Add("time", _INTRO_TRANSFORM_TIME);
        hash.Add("from", 0);
        hash.Add("to", 1);
        hash.Add("ignoretimescale", false);
        hash.Add("easetype", iTween.EaseType.easeInOutQuad);
        hash.Add("onupdate", "_HandleIntroTransformUpdate");
        hash.Add("onupdatetarget", gameObject);
        hash.Add("oncomplete", "_HandleTransformForIntroCompleted");
        hash.Add("oncompletetarget", gameObject);
        iTween.ValueTo(gameObject, hash);
    }

    public void TransformAfterIntro()
    {
        // Reuses the poses stored by TransformForIntro, so it must follow that call; running from
        // 1 to 0 plays the same blend backwards.
        iTween.Stop(gameObject);

        Hashtable hash = new Hashtable();
        hash.Add("time", _INTRO_TRANSFORM_TIME);
        hash.Add("from", 1);
        hash.Add("to", 0);
        hash.Add("ignoretimescale", false);
        hash.Add("easetype", iTween.EaseType.easeInOutQuad);
        hash.Add("onupdate", "_HandleIntroTransformUpdate");
        hash.Add("onupdatetarget", gameObject);
        hash.Add("oncomplete", "_HandleTransformAfterIntroCompleted");
        hash.Add("oncompletetarget", gameObject);
        iTween.ValueTo(gameObject, hash);
    }

    private void _HandleIntroTransformUpdate(float val)
    {
        // val 0 gives the pre-intro pose and 1 the intro pose. Example: scale (-1,1,1) at val 0.5
        // becomes (-1.15,1.15,1.15).
        transform.localScale = (1 - val) * _preIntroScale + val * _introScale;
        transform.localPosition = (1 - val) * _preIntroPosition + val * _introPosition;
        transform.localEulerAngles = (1 - val) * _preIntroRotation + val * _introRotation;
    }

    private void _HandleTransformForIntroCompleted()
    {
        if (OnTransformForIntroDone != null)
        {
            OnTransformForIntroDone();
        }
    }

    private void _HandleTransformAfterIntroCompleted()
    {
        // The hover resumes only after the intro is undone, since TransformForIntro stopped the
        // earlier one.
        AddIdleHover();
        if (OnTransformAfterIntroDone != null)
        {
            OnTransformAfterIntroDone();
        }
    }

    #endregion

    /// <summary>
    /// Public and invoked by name from StartLaughing. The enemy is flipped to scale 1, waits 0.5 s,
    /// then eases back to x -15 over 0.7 s before _MoveOutDone runs.
    /// </summary>
    public void _MoveOut()
    {
        iTween.Stop(gameObject);
        transform.localScale = new Vector3(1, 1, 1);

        var delay = 0.5f;
        Hashtable hash = new Hashtable();
        hash.Add("time", time);
		hash.Add("delay", delay);
        hash.Add("islocal", true);
        hash.Add("x", _startX);
		hash.Add("easetype", iTween.EaseType.easeInBack);
        hash.Add("oncomplete", "_MoveOutDone");
        hash.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, hash);
    }

    public void SetNormalState()
    {
        // Needs _Init to have run, because it uses the CastEffect child.
        _castEffectObject.SetActive(false);
		var animator = GetComponent<tk2dSpriteAnimator>();
        animator.Play(_idleAnimationId);
    }
}
