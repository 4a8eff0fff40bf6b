/*
 * Parameterless area description whose instances all compare equal, because Equals tests only the
 * type.
 */
using System;

namespace core.area
{
	public class BattleRoleAreaArg : AreaArg
	{
		public override EAreaType Type
		{
			get { return EAreaType.BattleRole; }
		}

        public override bool Equals(object obj)
        {
            return obj is BattleRoleAreaArg;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
