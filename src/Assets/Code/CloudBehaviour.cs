/*
 * Moves one cloud sprite sideways each frame and tweens its tint; the layer, camera and
 * height-range fields are set and read by CloudManager.
 */
using UnityEngine;
using System.Collections;

public class CloudBehaviour : MonoBehaviour {
	public float velocityX;
	public GameObject layer;
	public Camera layerCamera;
	public float minY;
	public float maxY;
	
	protected Color _currentColor;
	protected Color _targetColor;
	protected float _colorTweenValue = 1;
	
	private WindController _windController;
	
	void Start() {
		GameObject wCont = GameObject.Find("Wind");
		if(wCont != null) {
			_windController = wCont.GetComponent<WindController>();
		}
	}
	
	void OnDestroy() {

	}

	void Update() {
		// We pause the physics to conserve performance and battery, no need to keep doing unneccessary calculations
		if(Singleton<VarManager>.Instance.GetVar<bool>("PHYSICS_PAUSED")) {
			return;
		}
		
		// Wind scales the speed: windfase 0.5 gives factor 1, windfase 0 half speed; without a
		// Wind object the factor stays 1.
		float mod = 1f;
		if(_windController != null) {
			mod = _windController.windfase + 0.5f;
		}
		
        var pos = gameObject.transform.position;
		pos.x += (mod * velocityX) * Time.deltaTime;
		gameObject.transform.position = pos;
	}
	
	public void TweenToColor(Color color, float time = 2) {
		_targetColor = color;
		// The tween restarts at 0 from the current colour and ignores time scale, so it runs its
		// full time even when the game is slowed.
		_colorTweenValue = 0f;
		_UpdateColor();
		
		var tweenOptions = new Hashtable();
		tweenOptions.Add("time", time);
		tweenOptions.Add("from", 0);
		tweenOptions.Add("to", 1);
		tweenOptions.Add("ignoretimescale", true);
		tweenOptions.Add("easetype", "linear");
		tweenOptions.Add("onupdate", "_HandleTweenUpdate");
		tweenOptions.Add("onupdatetarget", gameObject);
		tweenOptions.Add("oncomplete", "_HandleTweenComplete");
		tweenOptions.Add("oncompletetarget", gameObject);
		iTween.ValueTo(gameObject, tweenOptions);	
	}
	
	public void SetColor(Color color) {
		_currentColor = color;
		_targetColor = color;
		
		var sprite = gameObject.GetComponent<tk2dSprite>();
		sprite.color = color;
		_colorTweenValue = 1;
		_UpdateColor();
	}
	
	protected void _HandleTweenUpdate(float val) {
		_colorTweenValue = val;
		_UpdateColor();
	}
	
	protected virtual void _UpdateColor() {
		Color col = Color.Lerp(_currentColor, _targetColor, _colorTweenValue);
		
		var sprite = gameObject.GetComponent<tk2dSprite>();
		sprite.color = col;
	}
	
	/// <summary>
	/// Committing the target here makes the next TweenToColor start from the colour just reached.
	/// </summary>
	private void _HandleTweenComplete() {
		_currentColor = _targetColor;
	}
}
