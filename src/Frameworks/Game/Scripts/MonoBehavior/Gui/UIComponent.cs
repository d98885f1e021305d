using UnityEngine;

/* 
 * Abstract class for User Interface controls.
 */
public abstract class UIComponent : MonoBehaviour {

	/// <summary>
	/// onClosed is raised through dispatchOnClosed, and onDestroy is raised when Unity destroys the
	/// object.
	/// </summary>
	public delegate void UIEvent(UIComponent target);
	public event UIEvent onClosed;
	public event UIEvent onDestroy;

	public virtual void close() {
		dispatchOnClosed();
	}

	public virtual void open() {
		
	}

	// method that can be called by child controls
	protected void dispatchOnClosed() {
		// Raising an event with no subscribers would throw, hence the null check.
		if(onClosed != null)
		onClosed(this);
	}

	/// <summary>
	/// Overrides must call base.OnDestroy or onDestroy is never raised.
	/// </summary>
	public virtual void OnDestroy() {
		if (onDestroy != null) {
			onDestroy(this);
		}
	}
}
