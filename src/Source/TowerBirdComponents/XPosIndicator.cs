/*
 * Draws a full-height beam behind the current brick, matching the brick's x position and real
 * width and the camera's view height, and fading with the brick's alpha. Its colour starts at
 * level 0's BRICK_BEAM colour and, on each colour change event, tweens over two seconds toward the
 * next level's colour; a game reset snaps it back. Brick move and spawn events reposition the beam
 * at once, and Update repositions it only when no such event has done so since the last frame. The
 * beam is hidden while there is no current brick.
 */
using UnityEngine;
using System.Collections;

public class XPosIndicator : MonoBehaviour
{
	public BrickManager brickManager;
	/// <summary>
	/// Cached position and scale. Only x and y are overwritten, so z keeps the values read in
	/// Start.
	/// </summary>
	private Vector3 myPos;
	private Vector3 myScale;
	
	private tk2dTiledSprite _tiledSprite;
	
	/// <summary>
	/// Counts colour change events since the last reset; ColorManager clamps it to the last
	/// registered level.
	/// </summary>
	private int _currentColorIndex;
	private Color _currentColor;
	private Color _targetColor;
	/// <summary>
	/// Set by an event-driven reposition and cleared at the end of each Update, so Update doesn't
	/// repeat work an event has already done.
	/// </summary>
	private bool _updated;
	/// <summary>
	/// The brick's alpha, multiplied into the beam colour so the beam fades along with the brick.
	/// </summary>
	private float _brickAlpha = 1;
	
	void Start()
	{
		myPos = transform.position;
		myScale = transform.localScale;
		
		_tiledSprite = GetComponent<tk2dTiledSprite>();
		EventManager.Instance.AddEventListener(GameEvent.COLOR_CHANGE, _HandleColorChange);
		EventManager.Instance.AddEventListener(GameEvent.RESET_GAME, _HandleResetGame);
		EventManager.Instance.AddEventListener(GameEvent.BRICK_MOVED, _HandleBrickMoved);
		EventManager.Instance.AddEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickMoved);
		
		_Reset();
	}
	
	void OnDestroy()
	{
		if (EventManager.exists)
		{
			EventManager.Instance.RemoveEventListener(GameEvent.COLOR_CHANGE, _HandleColorChange);
			EventManager.Instance.RemoveEventListener(GameEvent.RESET_GAME, _HandleResetGame);
			EventManager.Instance.RemoveEventListener(GameEvent.BRICK_MOVED, _HandleBrickMoved);
			EventManager.Instance.RemoveEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickMoved);
		}
	}
	
	private void _Reset()
	{
		// Stops any colour tween, so it doesn't keep blending toward the old target after a reset.
		iTween.Stop(gameObject);
		_currentColorIndex = 0;
		// The index returns to 0 here, in step with Gradient's own reset on the same event.
		_currentColor = ColorManager.Instance.GetColorForLevel(_currentColorIndex, ColorName.BRICK_BEAM);
		_UpdateColor();
	}
	
	void _HandleBrickMoved(BaseEvent evt)
	{
		_UpdateIndicator((Brick)evt.data);
	}
	
	void _UpdateIndicator(Brick brick)
	{
		if (brick == null)
			return;
		
		_brickAlpha = TK2dUtil.GetAlpha(brick.gameObject);
		// Position comes from brickManager.currentBrick, while width and alpha come from the brick
		// passed in; the two match when the event carries the current brick.
		myPos.x = brickManager.currentBrick.transform.position.x;
		myPos.y = Camera.main.transform.position.y;
		
		myScale.x = brick.GetRealWidth();
		// Orthographic size is half the view height, so doubling it spans the screen vertically.
		myScale.y = Camera.main.orthographicSize * 2f;
		
		transform.position = myPos;
		transform.localScale = myScale;
		
		_updated = true;
	}
	
	void Update()
	{
		if (brickManager.currentBrick == null)
		{
			renderer.enabled = false;
			return;
		}
		else
		{
			renderer.enabled = true;
		}
		
		if (!_updated)
		{
			_UpdateIndicator(brickManager.currentBrick);
		}
		
		// Colour is reapplied every frame so the alpha follows the brick even when no tween is
		// running.
		_UpdateColor();
		_updated = false;
	}
	
	void _HandleResetGame(BaseEvent evt)
	{
		_Reset();
	}
	
	void _HandleColorChange(BaseEvent evt)
	{
		// Steps once per event, which keeps it in line with Gradient's level index because each
		// accepted increase dispatches exactly one event.
		_currentColorIndex++;
		_TweenToColor(ColorManager.Instance.GetColorForLevel(_currentColorIndex, ColorName.BRICK_BEAM));
	}
	
	void _TweenToColor(Color color)
	{
		_targetColor = color;
		
		Hashtable args = new Hashtable();
		args.Add("time", 2);
		args.Add("from", 0);
		args.Add("to", 1);
		// Ignores the time scale, so the colour keeps changing while the game is slowed or paused.
		args.Add("ignoretimescale", true);
		args.Add("easetype", "linear");
		args.Add("onupdate", "_HandleTweenUpdate");
		args.Add("onupdatetarget", gameObject);
		args.Add("oncomplete", "_HandleTweenComplete");
		args.Add("oncompletetarget", gameObject);
		
		iTween.ValueTo(gameObject, args);
	}
	
	void _SetColor(Color color)
	{
		_currentColor = color;
		_UpdateColor();
	}
	
	void _UpdateColor()
	{
		Color newColor = _currentColor;
		newColor.a *= _brickAlpha;
		_tiledSprite.color = newColor;
	}
	
	void _HandleTweenUpdate(float val)
	{
		// Each call lerps from the already-updated _currentColor, so the colour moves more than
		// halfway to the target by val = 0.5 and eases in near the end.
		_SetColor(Color.Lerp(_currentColor, _targetColor, val));
	}
	
	void _HandleTweenComplete()
	{
		// Makes sure the stored colour is exactly the target, even if the last update arrived
		// short of 1.
		_currentColor = _targetColor;
	}
}
