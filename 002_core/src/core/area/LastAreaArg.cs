/*
 * Parameterless area description whose instances all compare equal, because Equals tests only the
 * type.
 */
using System;

namespace core.area
{
	public class LastAreaArg : AreaArg
	{
		public override EAreaType Type
		{
			get { return EAreaType.LastArea; }
		}

        public override bool Equals(object obj)
        {
            return obj is LastAreaArg;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
