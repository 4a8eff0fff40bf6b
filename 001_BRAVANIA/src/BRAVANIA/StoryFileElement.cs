/*
 * Class attribute that marks a type as usable in story files and records the type of its parent.
 * Get reads attributes without searching base classes, so each subclass needs its own mark.
 */
using System;
using System.Reflection;

namespace BRAVANIA
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
    public class StoryFileElement : System.Attribute
    {
        public Type parentType;
        public StoryFileElement(Type parentType)
        {
            this.parentType = parentType;
        }
        public static StoryFileElement Get(Type t)
        {
            if (t == null)
                return null;
            object[] objs = t.GetCustomAttributes(false);
            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i] is StoryFileElement)
                    return objs[i] as StoryFileElement;
            }
            return null;
        }
    }
}
