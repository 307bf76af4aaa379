/*
 * Colours a background mesh as a two-colour gradient and animates it. Each tower level increase
 * tweens over two seconds from the current level's colours to the next level's, then dispatches a
 * colour change event with the new index; a game reset snaps back to level 0. A dark sky event
 * shifts the gradient toward fixed colours over 0.15 s, holds for 0.5 s, fades back over 0.5 s,
 * then signals that it is done. Both tweens drive _UpdateGradient, which applies the level blend
 * first and the darkening second, then writes per-vertex colours by each vertex's u coordinate.
 */
using UnityEngine;
using System.Collections;

public class Gradient : MonoBehaviour
{
	private Color _bottomColorStart;
	private Color _bottomColorEnd;
	private Color _topColorStart;
	private Color _topColorEnd;
	
	/// <summary>
	/// Level tween progress: 0 shows the start colours and 1 shows the end colours.
	/// </summary>
	private float _colorTweenValue;
	
	private Color _bottomColor;
	private Color _topColor;
	
	/// <summary>
	/// Index of the colour level shown or being tweened toward. It advances by one for each
	/// accepted level change.
	/// </summary>
	private int _currentBottomIndex;
	
	/// <summary>
	/// Darkening progress: 1 leaves the level colours unchanged and 0 shows the fixed dark-sky
	/// colours fully.
	/// </summary>
	private float _lightningTweenValue = 1f;
	
	private void Start()
	{
		_Reset();
		// Scale is taken from the screen size in tenths, rounded up, with height on x and width on
		// z.
		transform.localScale = new Vector3(Mathf.Ceil(SettingsManager.Instance.screenHeight / 10), 1, Mathf.Ceil(SettingsManager.Instance.screenWidth / 10));
		EventManager.Instance.AddEventListener("TowerLevel", _HandleTowerLevelChange);
		EventManager.Instance.AddEventListener(GameEvent.RESET_GAME, _HandleResetGame);
		EventManager.Instance.AddEventListener(CastEffectEvent.DARK_SKY, _HandleDarkSky);
	}
	
	private void OnDestroy()
	{
		if (EventManager.exists)
		{
			EventManager.Instance.RemoveEventListener("TowerLevel", _HandleTowerLevelChange);
		    EventManager.Instance.RemoveEventListener(GameEvent.RESET_GAME, _HandleResetGame);
		    EventManager.Instance.RemoveEventListener(CastEffectEvent.DARK_SKY, _HandleDarkSky);
		}
	}
	
	private void _Reset()
	{
		// Stops any running level or lightning tween first, so a late update callback can't
		// overwrite the reset colours.
		iTween.Stop(gameObject);
		_currentBottomIndex = 0;
		// Start and end are set to the same colour, so the blend yields level 0's colour whatever
		// _colorTweenValue still holds.
		_bottomColor = _bottomColorStart = _bottomColorEnd = ColorManager.Instance.GetColorForLevel(0, ColorName.BACKGROUND_BOTTOM);
		_topColor = _topColorStart = _topColorEnd = ColorManager.Instance.GetColorForLevel(0, ColorName.BACKGROUND_TOP);
		_UpdateGradient();
	}
	
	private void _UpdateGradient()
	{
		_bottomColor = Color.Lerp(_bottomColorStart, _bottomColorEnd, _colorTweenValue);
		_topColor = Color.Lerp(_topColorStart, _topColorEnd, _colorTweenValue);

		// Darkening is applied after the level blend, so a flash during a level tween darkens
		// whatever blend is currently shown.
		_bottomColor = Color.Lerp(ColorUtil.fromHex(0x7FECEB), _bottomColor, _lightningTweenValue);
		_topColor = Color.Lerp(ColorUtil.fromHex(0x0B1125), _topColor, _lightningTweenValue);
	
		// MeshFilter.mesh hands this renderer its own mesh instance, so these vertex colours don't
		// spread to other objects that share the asset.
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector2[] uvs = mesh.uv;
		Color[] colors = new Color[uvs.Length];
		for (int i=0; i<uvs.Length; i++) {
			// u = 0 takes the top colour and u = 1 the bottom. For example, u = 0.25 gives 75% top
			// and 25% bottom.
			colors[i] = Color.Lerp(_topColor, _bottomColor, uvs[i].x);
		}
		mesh.colors = colors;
	}
	
	private void _HandleResetGame(BaseEvent evt)
	{
		_Reset();
	}
	
	private void _HandleTowerLevelChange(BaseEvent evt)
	{
		// The new level is read from VarManager, not from the event payload.
		_SetBottomIndex(VarManager.Instance.GetVar<int>("TowerLevel"));
	}
	
	private void _SetBottomIndex(int bottomIndex)
	{
		// Only increases are animated; equal or lower levels are ignored. A jump of several levels
		// still moves one step per event, so going from 1 to 4 tweens only from level 1 to level
		// 2.
		if (bottomIndex > _currentBottomIndex)
		{
			_bottomColorStart = ColorManager.Instance.GetColorForLevel(_currentBottomIndex, ColorName.BACKGROUND_BOTTOM);
			_bottomColorEnd = ColorManager.Instance.GetColorForLevel(_currentBottomIndex + 1, ColorName.BACKGROUND_BOTTOM);
			_topColorStart = ColorManager.Instance.GetColorForLevel(_currentBottomIndex, ColorName.BACKGROUND_TOP);
			_topColorEnd = ColorManager.Instance.GetColorForLevel(_currentBottomIndex + 1, ColorName.BACKGROUND_TOP);
			// Alpha is forced opaque on the four tween endpoints, whereas _Reset uses level 0's
			// colours as stored.
			_bottomColorStart.a = 1;
			_bottomColorEnd.a = 1;
			_topColorStart.a = 1;
			_topColorEnd.a = 1;
			_currentBottomIndex++;
			_colorTweenValue = 0;
			
			Hashtable args = new Hashtable();
			args.Add("time", 2);
			args.Add("from", 0);
			args.Add("to", 1);
			args.Add("easetype", "linear");
			// iTween calls _HandleColorUpdate by name on the target object, so renaming the method
			// silently stops the level tween.
			args.Add("onupdate", "_HandleColorUpdate");
			args.Add("onupdatetarget", gameObject);
			
			iTween.ValueTo(gameObject, args);
			
			// XPosIndicator counts these events to step its own beam colour index, so each
			// accepted increase must dispatch exactly one event.
			EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.COLOR_CHANGE, _currentBottomIndex));
		}
	}
	
	private void _HandleColorUpdate(float val)
	{
		_colorTweenValue = val;
		_UpdateGradient();
	}
	
	private void _HandleDarkSky(BaseEvent evt)
	{
		// First half of the flash: darkens from 1 to 0 over 0.15 s, then chains to
		// _LightningInComplete by name.
		Hashtable args = new Hashtable();
		args.Add("time", 0.15f);
		args.Add("from", 1);
		args.Add("to", 0);
		args.Add("easetype", "linear");
		args.Add("onupdate", "_HandleLightningUpdate");
		args.Add("onupdatetarget", gameObject);
		args.Add("oncomplete", "_LightningInComplete");
		args.Add("oncompletetarget", gameObject);
			
		iTween.ValueTo(gameObject, args);
	}
	
	private void _LightningInComplete()
	{
		// Second half of the flash: waits 0.5 s at full dark, restores the level colours over 0.5
		// s, then calls _LightningOutComplete.
		Hashtable args = new Hashtable();
		args.Add("time", 0.5f);
		args.Add("delay", 0.5f);
		args.Add("from", 0);
		args.Add("to", 1);
		args.Add("easetype", "linear");
		args.Add("onupdate", "_HandleLightningUpdate");
		args.Add("onupdatetarget", gameObject);
		args.Add("oncomplete", "_LightningOutComplete");
		args.Add("oncompletetarget", gameObject);
			
		iTween.ValueTo(gameObject, args);
	}
	
	private void _LightningOutComplete()
	{
		// Dispatched with null data once the sky is back to its level colours.
		EventManager.Instance.DispatchEvent(new CastEffectEvent(CastEffectEvent.DARK_SKY_DONE, null));
	}
	
	private void _HandleLightningUpdate(float val)
	{
		_lightningTweenValue = val;
		_UpdateGradient();
	}
	
	/// <summary>
	/// The top colour of the latest level tween's target, not the blend currently on screen.
	/// </summary>
	public Color topColorEnd { get { return _topColorEnd; } }
}
