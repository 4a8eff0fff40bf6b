using UnityEngine;

/// <summary>
/// A hero card dragged between team slots; tells Lua when the drag starts, when it is dropped and
/// when the card has come to rest.
/// </summary>
public class UIHeroDragDropItem : UIDragDropItem
{
	public UIEventListener.VoidDelegate onStartDragingCallBack;
	public UIEventListener.VoidDelegate onStopDragingCallBack;
	public UIEventListener.VoidDelegate onStopMovingCallBack;

	protected override void OnDragDropStart()
	{
		base.OnDragDropStart();
		if (onStartDragingCallBack != null)
		{
			onStartDragingCallBack(gameObject);
		}
	}

	protected override void OnDragDropRelease(GameObject surface)
	{
		if (onStopDragingCallBack != null)
		{
			onStopDragingCallBack(gameObject);
		}
		base.OnDragDropRelease(surface);
		if (onStopMovingCallBack != null)
		{
			onStopMovingCallBack(gameObject);
		}
	}
}
