/*
 * On devices the UI proxy reports as iPhone X, Awake pulls this widget's left and right anchors
 * inward by 5.4% of screen width, rounded to whole pixels.
 */
using UnityEngine;
using BRAVANIA;

public class AnchorModify : MonoBehaviour
{
    private UIWidget mWidget;
    private bool mIsIPhoneX;
    private int mOffset;

    private void Awake()
    {
        mWidget = GetComponent<UIWidget>();
        mIsIPhoneX = Client.UIProxy.IsIphoneX();
        if (mIsIPhoneX)
        {
            mOffset = Mathf.RoundToInt(NGUITools.screenSize.x * 0.054f);
            mWidget.leftAnchor.absolute = mOffset;
            mWidget.rightAnchor.absolute = -mOffset;
        }
    }

}
