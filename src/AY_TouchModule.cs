/*
 * Touch input module that turns off multi-touch when it starts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AY_TouchModule : TouchInputModule
{
	void Start ()
	{
	    Input.multiTouchEnabled = false;
	}
}
