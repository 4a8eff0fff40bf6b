using UnityEngine;

/// <summary>
/// An item that trades places with the item it is dropped on; elsewhere it behaves as a plain drag
/// item. Lua hears of the drag start, the drop and the item coming to rest.
/// </summary>
public class UIExchangeDragDropItem : UIDragDropItem
{
	public UIEventListener.VoidDelegate onStartDragingCallBack;
	public UIEventListener.VoidDelegate onStopDragingCallBack;
	public UIEventListener.VoidDelegate onStopMovingCallBack;

	private Vector3 mStartPosition;

	protected override void OnDragDropStart()
	{
		base.OnDragDropStart();
		mStartPosition = mTrans.localPosition;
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
		UIExchangeDragDropItem other = surface != null ? NGUITools.FindInParents<UIExchangeDragDropItem>(surface) : null;
		if (other != null && other != this)
		{
			// The other item takes this one's old place, this one takes the other's.
			Transform otherParent = other.transform.parent;
			Vector3 otherPosition = other.transform.localPosition;
			other.transform.parent = mParent;
			other.transform.localPosition = mStartPosition;
			mTrans.parent = otherParent;
			mTrans.localPosition = otherPosition;
			mDragging = false;
		}
		else
		{
			base.OnDragDropRelease(surface);
		}
		if (onStopMovingCallBack != null)
		{
			onStopMovingCallBack(gameObject);
		}
	}
}
