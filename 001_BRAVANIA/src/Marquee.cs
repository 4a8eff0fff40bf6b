using UnityEngine;

/// <summary>
/// 跑马灯: the scrolling notice bar UIExtension adds; the Lua UI drives it through UIExtension.Mqrquee.
/// </summary>
public class Marquee : MonoBehaviour
{
}
