/*
 * Description for a union area: a list of AreaArg entries, with HasArea testing membership through
 * each entry's own Equals.
 */
using System;
using System.Collections.Generic;

namespace core.area
{
    public class MultiAreaArg : AreaArg
    {
        public override EAreaType Type
        {
            get { return EAreaType.MultiArea; }
        }

        public List<AreaArg> AreaArgs { get; private set; }

        public MultiAreaArg()
        {
            AreaArgs = new List<AreaArg>();
        }

        public MultiAreaArg(IEnumerable<AreaArg> areas)
        {
            AreaArgs = new List<AreaArg>();
            AreaArgs.AddRange(areas);
        }

        /// <summary>
        /// Matches by value. For example, RectangleAreaArg("5","2") is found even if the stored one
        /// has other code strings; an empty list gives false.
        /// </summary>
        public bool HasArea(AreaArg area)
        {
            for (int i = 0; i < AreaArgs.Count; ++i)
            {
                if (AreaArgs[i].Equals(area))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
