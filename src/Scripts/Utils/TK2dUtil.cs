/*
 * Sets or reads the alpha of an object's tk2d sprites. Setting covers the object and all of its
 * children; reading takes the first sprite found, or returns 1 when there is none.
 */
using UnityEngine;

public static class TK2dUtil
{
	public static void ChangeAlphaColor(GameObject go, float alpha)
	{
		foreach(tk2dBaseSprite sprite in go.GetComponentsInChildren<tk2dBaseSprite>())
		{
			Color color = sprite.color;
			color.a = alpha;
			sprite.color = color;
		}
	}

	public static float GetAlpha(GameObject go)
	{
		tk2dBaseSprite sprite = go.GetComponentInChildren<tk2dBaseSprite>();
		return sprite != null ? sprite.color.a : 1f;
	}
}
