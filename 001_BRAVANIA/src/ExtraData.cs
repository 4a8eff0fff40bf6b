/*
 * Attaches item, map and chapter numbers plus free-form string and object dictionaries to a
 * GameObject; each instance gets its own empty dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExtraData : MonoBehaviour
{
	public int ItemID = 0;
    public int MapID = 0;
    public int ChapterID = 0;
    public int IndexInChapter = 0;

    public Dictionary<string, string> KeyValList = new Dictionary<string, string>();

    public Dictionary<string, object> ObjectList = new Dictionary<string, object>();
}
