/*
 * Gives effects empty virtual start, stop and update hooks; a subclass calls OnEffectCompleted to
 * raise EffectCompleted with itself as the argument.
 */
using UnityEngine;

public class Effect : MonoBehaviour
{
	public virtual void StartEffect(BaseEvent evt)
	{
	}
	
	public virtual void StopEffect()
	{
	}
	
	public virtual void UpdateEffect()
	{
	}
	
	protected void OnEffectCompleted()
	{
		if(EffectCompleted != null)
			EffectCompleted(this);
	}
	
	public event System.Action<Effect> EffectCompleted;
}
