/*
 * Reports whether the pointer is currently over an EventSystem UI object.
 */
using UnityEngine.EventSystems;

public class UIInputManager : Manager<UIInputManager>
{
	public bool IsOverElement()
	{
		return EventSystem.current.IsPointerOverGameObject();
	}
}
