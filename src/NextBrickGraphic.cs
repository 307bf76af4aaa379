using UnityEngine;


public class NextBrickGraphic : MonoBehaviour{
	
	public GameObject[] brickGraphics;
	public GameObject nextBricksContainer;
	
	void Start(){
		Singleton<EventManager>.Instance.AddEventListener("NextBrick", HandleVarChanged);
		setAllInvisible();
	}
	
	void OnDestroy(){
		if ( Singleton<EventManager>.exists )
		{
			Singleton<EventManager>.Instance.RemoveEventListener("NextBrick", HandleVarChanged);
		}
		}

	void setAllInvisible(){
		foreach(var brick in brickGraphics){
			if(brick){ // sometimes because of serialization we have null objects in an array
				brick.SetActive(false);
			}
		}
	}
	
	void HandleVarChanged(BaseEvent evt){
		// Event data must be VarData<int>.
		setNextBrick((evt.data as VarData<int>).val);
	}
	
	private void setNextBrick(int index){
		setAllInvisible();
		
		// A negative index shows no brick, as does an inactive container; otherwise index must be
		// below brickGraphics.Length and point at a non-null entry.
		if(index >= 0 && nextBricksContainer.activeSelf){
			// At this point we know the value has changed to a valid value
			brickGraphics[index].SetActive(true);
		}
	}
}
