/*
 * Recolours this object's mesh every frame as a gradient between two colours set by the caller,
 * with alpha scaled by a factor. Callers set the colours and call Init, and each vertex's blend
 * follows a quadratic curve of its u coordinate.
 */
using UnityEngine;

public class SunRayGradient : MonoBehaviour
{
	private Color _bottomColor;
	private Color _topColor;
	
	private float _alphaFactor;
	
	public void Init(float alphaFactor = 1)
	{
		_alphaFactor = alphaFactor;
		_UpdateGradient();	
	}
	
	private void Update()
	{
		_UpdateGradient();
	}
	
	public void SetColors(Color top, Color bottom)
	{
		_topColor = top;
		_bottomColor = bottom;
	}
	
	public void SetAlphaFactor(float alphaFactor)
	{
		_alphaFactor = alphaFactor;
	}
	
	private void _UpdateGradient()
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector2[] uvs = mesh.uv;
		Color[] colors = new Color[uvs.Length];
		for (int i=0; i<uvs.Length; i++) {
			
			// Weight of the bottom colour, with t = 1 - u: 0.5t² + 0.5t. u = 1 gives 0 (all top),
			// u = 0 gives 1 (all bottom), and u = 0.5 gives 0.375.
			float colorLvl = 0.5f * (1 - uvs[i].x) * (1 - uvs[i].x) + 0.5f * (1 - uvs[i].x);
			Color pointColor = _topColor * (1 - colorLvl) + _bottomColor * colorLvl;
			pointColor.a *= _alphaFactor;
			colors[i] = pointColor;
		}
		mesh.colors = colors;
	}
	
}
