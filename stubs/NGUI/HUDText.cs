// Stand-in for HUDText, the floating-text component of Tasharen's "HUD Text" add-on for NGUI. Nothing is drawn;
// each Add keeps its text and colour on screen for stayDuration seconds, after which Update drops it.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    public class Entry
    {
        public string text;
        public Color color;
        public float endTime;
    }

    public readonly List<Entry> entries = new List<Entry>();

    public void Add(object obj, Color c, float stayDuration)
    {
        Entry e = new Entry();
        e.text = obj != null ? obj.ToString() : string.Empty;
        e.color = c;
        e.endTime = Time.time + stayDuration;
        entries.Add(e);
    }

    void Update()
    {
        entries.RemoveAll(e => e.endTime < Time.time);
    }
}
