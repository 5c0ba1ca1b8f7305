/*
 * Logs a message when the pointer click and pointer-up listeners registered through
 * EventTriggerUtil fire, and when OnMouseDown runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// 这个类是把事件监听加到trigger代码里而不是trigger组件上

public class TriggerTest : MonoBehaviour
{
	private Image image;
	
	void Start()
	{
		EventTriggerUtil.AddListener(gameObject, EventTriggerType.PointerClick, OnClick);
		EventTriggerUtil.AddListener(gameObject, EventTriggerType.PointerUp, OnClickUp);
	}

	private void OnClickUp(BaseEventData arg0)
	{
		Debug.Log("On Click Up...");
	} 

	private void OnClick(BaseEventData arg0)
	{
		Debug.Log("click...");
	}
	
	/// <summary>
	/// Unity sends OnMouseDown for presses over a Collider, apart from the EventSystem listeners.
	/// </summary>
	void OnMouseDown(){
		Debug.Log("ssssssssssss");
	}
	

}
