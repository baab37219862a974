/*
 * Chains three deal clips in the order left, down, right. Each Begin step stops the previous clip,
 * invokes that clip's end callback if one is set, then plays the next clip.
 */
using UnityEngine;

public class DealTrigger : MonoBehaviour 
{
	public delegate void DealTriggerEvents();
	public DealTriggerEvents OnEndLeftClip;
	public DealTriggerEvents OnEndRightClip;
	public DealTriggerEvents OnEndDownClip;
	
	public void Begin()
	{
		animation.Play("DealAnimation-left", PlayMode.StopSameLayer);
		
	}
	
	public void BeginDown()
	{
		animation.Stop("DealAnimation-left");
		if(OnEndLeftClip != null)	OnEndLeftClip();	
		animation.Play("DealAnimation-down", PlayMode.StopSameLayer);
		
	}
	
	public void BeginRight()
	{
		animation.Stop("DealAnimation-down");
		if(OnEndDownClip != null)	OnEndDownClip();
		animation.Play("DealAnimation-right", PlayMode.StopSameLayer);
		
	}
	
	public void DealEnd()
	{
		animation.Stop("DealAnimation-right");
		// Only the right clip is stopped and its callback fired here. No further clip is played.
		if(OnEndRightClip != null)	OnEndRightClip();
	}
}
