using UnityEngine;

public class Platform : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
       // Registered in Start and removed on destroy so BrickManager only holds live platforms.
       Singleton<BrickManager>.Instance.AddPlatform(this);
	}
	
    void OnDestroy()
    {
        // make sure brick manager exists, because we might be exiting the game
        if (Singleton<BrickManager>.exists)
        {
            Singleton<BrickManager>.Instance.RemovePlatform(this);
        }
    }

    public float GetRealHeight()
    {
        //we traverse the collider components of this platform and choose the highest point max.y
        float realHeight = 0.0f;

        BoxCollider[] bcol = gameObject.GetComponentsInChildren<BoxCollider>();

        foreach (BoxCollider b in bcol)
        {
            float maxY = b.bounds.max.y;
            if (maxY > realHeight)
            {
                realHeight = maxY;
            }
        }
        return realHeight;
    }

}
