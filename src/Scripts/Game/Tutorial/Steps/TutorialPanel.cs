/*
 * Makes the attached object pop in from zero scale with a 0.6-second elastic iTween on Start.
 * Close shrinks it back to zero over 0.3 seconds and then raises OnClose with this panel.
 */
using System.Collections;
using UnityEngine;

public class TutorialPanel : MonoBehaviour {
	public delegate void TutorialPanelHandler(TutorialPanel tutorialPanel);

	//==================================================================//
	//                  LIFECYCLE METHODS                               //
	//==================================================================//

	public TutorialPanel() {
	}

    public event TutorialPanelHandler OnClose;

    // Use this for initialization
    void Start()
	{
        // Start Scale (invisible with zero scale)
        transform.localScale = new Vector3(0,0,0);

        // Create scale-up tween
        Hashtable param = new Hashtable();
        param.Add("x", 1);
        param.Add("y", 1);
        param.Add("z", 1);
        param.Add("islocal", true);
        param.Add("time", 0.6f);
        param.Add("easetype", iTween.EaseType.easeOutElastic);
        iTween.ScaleTo(gameObject, param);
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void Close()
    {
        // Create scale-down tween
        Hashtable param = new Hashtable();
        param.Add("x", 0);
        param.Add("y", 0);
        param.Add("z", 0);
        param.Add("islocal", true);
        param.Add("time", 0.3f);
        // iTween calls this method by name on the tweened object when the tween finishes, so the
        // string must match _HandleCloseComplete.
        param.Add("oncomplete", "_HandleCloseComplete");
        iTween.ScaleTo(gameObject, param);
    }

    void _HandleCloseComplete()
    {
        // Raised only when someone is subscribed. With no subscribers the panel simply ends at
        // zero scale.
        if(OnClose != null)
        {
            OnClose(this);
        }
    }
}
