/*
 * Builds a fan of four semi-transparent rainbow parts as children of this object and pulses their
 * opacity together.
 */
using System.Collections;
using UnityEngine;

public class Rainbow : MonoBehaviour
{
	ArrayList _rainbowParts;
	
	private void Start()
	{
		_rainbowParts = new ArrayList();
		for (int i = 0; i < 4; i++)
		{
			GameObject go = Singleton<ResourceManager>.Instance.InstantiateByName("RAINBOW_PART", transform.position, gameObject);
			// Rotations of 90, 45, 0 and -45 degrees set the four parts 45 degrees apart.
			go.transform.localRotation = Quaternion.Euler(0, 0, 90 - i * 45);
			go.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.7f);
			_rainbowParts.Add(go);
		}
	}
	
	private void Update()
	{
		foreach (GameObject go in _rainbowParts)
		{
			// v runs from 0 to 1 over a period of about 4.19 s (2π/1.5) and maps to alpha 0.6 to
			// 0.8; for example, sin = 0 gives 0.7.
			float v = (Mathf.Sin(Time.time * 1.5f) + 1) / 2;
			v = 0.6f+ v * 0.2f;
			go.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, v);
		}
	}
}
