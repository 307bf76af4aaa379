/*
 * Stretches the height of the child sprite named Bottom to 500 when a HEADSTART event fires,
 * listening from Start until it is destroyed.
 */
using UnityEngine;

public class Ground : MonoBehaviour {
	GameObject bottom;
	// Use this for initialization
	void Start () {
	
		bottom = ZentaVel.FindChildByName(gameObject, "Bottom");
		Singleton<EventManager>.Instance.AddEventListener("HEADSTART", _HandleHeadStart);
	}
	
	void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener("HEADSTART", _HandleHeadStart);
		}
	}
	
	void _HandleHeadStart(BaseEvent evt)
	{
		tk2dSlicedSprite bottomSprite = bottom.GetComponent<tk2dSlicedSprite>();
		// The dimensions are copied, edited and assigned back, because Vector2 is a value type;
		// only the height changes.
		Vector2 bottomDim = bottomSprite.dimensions;
		bottomDim.y = 500f;
		bottomSprite.dimensions = bottomDim;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
