/*
 * A serializable, parameterless UnityEvent, so widget change events can be wired in the Inspector.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class GUIEvent : UnityEvent
{
	public GUIEvent()
	{ }
}
