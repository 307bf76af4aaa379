/*
 * Cloud sprite whose color mixes two tweens: the inherited color tween gives a base color, then
 * lightningTweenValue blends from lightningStartColor (at 0) to that base (at 1).
 */
using UnityEngine;

public class BackgroundCloudBehaviour : CloudBehaviour{
	public Color lightningStartColor;

	private float _lightningTweenValue = 1f;
	public float lightningTweenValue{
		get{ return _lightningTweenValue; }
		set{
			_lightningTweenValue = value;
			_UpdateColor();
		}
	}
	
	protected override void _UpdateColor(){
		Color newColor = Color.Lerp(_currentColor, _targetColor, _colorTweenValue); 
		newColor = Color.Lerp(lightningStartColor, newColor, _lightningTweenValue);

		tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
		sprite.color = newColor;
	}
}
