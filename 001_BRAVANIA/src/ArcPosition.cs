/*
 * Moves its object along a half-circle arc to Target over Duration seconds, starting from wherever
 * it sits when enabled, in world or local space and in scaled or unscaled time. OnEnable captures
 * the start point and picks the arc's direction signs from Side. Update evaluates the arc each
 * frame. When the time is up it snaps exactly onto Target, calls onFinished and disables itself,
 * so re-enabling starts a fresh arc from the current position.
 */
using UnityEngine;


[AddComponentMenu("NGUI/Interaction/Arc Position")]
public class ArcPosition : MonoBehaviour
{
    /// <summary>
    /// Top and Bottom bend the arc above or below the start-to-target line, and Left and Right
    /// trace a vertical half-circle that bulges that way. Auto has no arc branch, so Update puts x
    /// and y at Target straight away.
    /// </summary>
    public enum MoveSide
    {
        Auto,
        Top,
        Bottom,
        Left,
        Right,
    }
    public delegate void OnFinished();
    public bool WorldSpace;
    public bool IgnoreTimeScale;
    public Vector3 Target = Vector3.zero;
    public MoveSide Side;
    public float Duration = 1.0f;
    public OnFinished onFinished;

    float startTime;
    Vector3 startPosition = Vector3.zero;

    float radius; //半径
    /// <summary>
    /// Sign factors set in OnEnable; Auto leaves them at their previous values.
    /// </summary>
    float cx = 1, cy = 1; //半径在XY轴偏移因子

    void Start()
    {
    }

    void OnEnable()
    {
        startTime = IgnoreTimeScale ? Time.unscaledTime : Time.time;
        startPosition = WorldSpace ? transform.position : transform.localPosition;
        radius = (Target - startPosition).magnitude / 2;
        switch (Side)
        {
            case MoveSide.Top: cx = (Target.x > startPosition.x) ? 1 : -1; cy = 1; break;
            case MoveSide.Bottom: cx = (Target.x > startPosition.x) ? 1 : -1; cy = -1; break;
            case MoveSide.Left: cx = -1; cy = (Target.y > startPosition.y) ? 1 : -1; break;
            case MoveSide.Right: cx = 1; cy = (Target.y > startPosition.y) ? 1 : -1;  break;
        }
    }

    void Update()
    {
        float delta = (IgnoreTimeScale ? Time.unscaledTime : Time.time) - startTime;
        if (WorldSpace)
        {
            if (delta >= Duration)
            {
                transform.position = Target;
                if (onFinished != null)
                {
                    onFinished();
                }

                enabled = false;
            }
            else
            {
                // Phase angle running from 0 to π; halfway through Duration it is π/2.
                float ratio = delta / Duration * Mathf.PI;
                float x = Target.x;
                float y = Target.y;
                switch (Side)
                {
                    case MoveSide.Top: 
                    case MoveSide.Bottom: 
                        // Semicircle whose diameter runs from start to Target: the start plus the
                        // offset eased by (1-cos)/2, plus half the offset rotated 90 degrees,
                        // scaled by sin and the cx*cy sign. Example: Top, start (0,0), Target
                        // (4,0), ratio π/2 gives (2,2), the top of the arc.
                        x = startPosition.x + (Target.x - startPosition.x) * (1 - Mathf.Cos(ratio)) / 2 - (Target.y - startPosition.y) / 2 * Mathf.Sin(ratio) * cx * cy; y = startPosition.y + (Target.y - startPosition.y) * (1 - Mathf.Cos(ratio)) / 2 + (Target.x - startPosition.x) / 2 * Mathf.Sin(ratio) * cx * cy;
                        break;
                    case MoveSide.Left:
                    case MoveSide.Right:
                        // Half-circle of radius half the start-to-target distance, moving sideways
                        // by cx and ending 2*radius above or below the start by cy, until the
                        // final snap to Target.
                        x = startPosition.x + radius * Mathf.Sin(ratio) * cx; y = startPosition.y + radius * (1 - Mathf.Cos(ratio)) * cy;
                        break;
                }
                transform.position = new Vector3(x, y, startPosition.z);
            }
        }
        else
        {
            if (delta >= Duration)
            {
                transform.localPosition = Target;
                if (onFinished != null)
                {
                    onFinished();
                }

                enabled = false;
            }
            else
            {
                float ratio = delta / Duration * Mathf.PI;
                float x = Target.x;
                float y = Target.y;
                switch (Side)
                {
                    case MoveSide.Top:
                    case MoveSide.Bottom:
                        x = startPosition.x + (Target.x - startPosition.x) * (1 - Mathf.Cos(ratio)) / 2 - (Target.y - startPosition.y) / 2 * Mathf.Sin(ratio) * cx * cy; y = startPosition.y + (Target.y - startPosition.y) * (1 - Mathf.Cos(ratio)) / 2 + (Target.x - startPosition.x) / 2 * Mathf.Sin(ratio) * cx * cy; 
                        break;
                    case MoveSide.Left:
                    case MoveSide.Right:
                        x = startPosition.x + radius * Mathf.Sin(ratio) * cx; y = startPosition.y + radius * (1 - Mathf.Cos(ratio)) * cy;
                        break;
                }
                transform.localPosition = new Vector3(x, y, startPosition.z);
            }
        }
    }

}
