/*
 * Shows one life cell as a cross when it is lost or a dot when it is still held. The cell is
 * hidden when its index is above MaxHealth, and it redraws when MaxHealth changes.
 */
using UnityEngine;

public class UILifeMeter : UIVarOutput
{
    public GameObject cross;
    public GameObject dot;
	public int life = 0;

    protected override void _Init()
    {
        base._Init();

		Singleton<EventManager>.Instance.AddEventListener("MaxHealth", _HandleMaxHealthChange);
    }

    protected override void _Cleanup()
    {
        base._Cleanup();

		if(Singleton<EventManager>.exists)
			Singleton<EventManager>.Instance.RemoveEventListener("MaxHealth", _HandleMaxHealthChange);
    }

    protected override void _SetValue(float val)
    {
        if (life > Singleton<VarManager>.Instance.GetVar<int>("MaxHealth"))
        {
            this.gameObject.SetActive(false);
        }
        else if (Singleton<VarManager>.Instance.GetVar<int>("MaxHealth") - val >= life)
        {
			this.gameObject.SetActive(true);
			cross.SetActive(true);
			dot.SetActive(false);
        }
        else
        {
			this.gameObject.SetActive(true);
			cross.SetActive(false);
			dot.SetActive(true);
        }
    }
	
	private void _HandleMaxHealthChange(BaseEvent evt)
	{
		_SetValue(_val);
	}
}
