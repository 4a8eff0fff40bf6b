// Stand-in for NGUI's drawable widgets and their roots: UIRect (anchors), UIWidget, UIBasicSprite, UISprite,
// UITexture, UILabel, UIAtlas, UIPanel, UIRoot. Nothing is drawn; each keeps the state the code sets and reads.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [System.Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint()
        {
        }

        public AnchorPoint(float relative)
        {
            this.relative = relative;
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public abstract float alpha { get; set; }

    public void SetAnchor(GameObject go)
    {
        Transform t = go == null ? null : go.transform;
        leftAnchor.target = rightAnchor.target = topAnchor.target = bottomAnchor.target = t;
    }
}

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    protected Color mColor = Color.white;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public virtual int width
    {
        get { return mWidth; }
        // Any value is stored here, while NGUI's setter raises it to the widget's minimum width.
        set { mWidth = value; }
    }

    public virtual int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    /// <summary>
    /// The body is empty here; NGUI marks the widget for its geometry to be rebuilt.
    /// </summary>
    public virtual void MarkAsChanged()
    {
    }
}

public abstract class UIBasicSprite : UIWidget
{
    public enum Flip
    {
        Nothing,
        Horizontally,
        Vertically,
        Both,
    }

    protected float mFillAmount = 1f;

    public Flip flip = Flip.Nothing;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UISprite : UIBasicSprite
{
    private string mSpriteName;
    private UIAtlas mAtlas;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }
}

public class UITexture : UIBasicSprite
{
    private Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    private string mText = "";

    public Overflow overflowMethod = Overflow.ShrinkContent;
    public Color effectColor = Color.black;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    /// <summary>
    /// The body is empty here; NGUI recalculates the label's printed text and size.
    /// </summary>
    public void ProcessText()
    {
    }

    // No font to measure with: the whole text is taken to fit.
    public bool Wrap(string text, out string final, int height)
    {
        final = text;
        return true;
    }
}

public class UIAtlas : MonoBehaviour
{
}

public class UIPanel : UIRect
{

    private float mAlpha = 1f;
    private int mDepth;
    private Vector2 mClipOffset = Vector2.zero;
    private Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

    public int sortingOrder;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    /// <summary>
    /// This always gives 200 from the fixed clip range, while NGUI measures the panel's view size.
    /// </summary>
    public float height
    {
        get { return mClipRange.w; }
    }
}

public class UIRoot : MonoBehaviour
{
    public bool fitWidth;
    public bool fitHeight = true;

    // The virtual screen height the UI is laid out in: with NGUI's default flexible scaling, the screen height
    // within NGUI's default bounds (the fit settings apply only to constrained scaling).
    public int activeHeight
    {
        get { return Mathf.Clamp(Screen.height, 320, 1536); }
    }
}
