/*
 * Returns the friendship level between two heroes given by ID, computed by the static
 * CFriendship.GetFriendshipLevel.
 */
using System;
using core.script.expression;
using core.buff;
using GameCore;
using core.unit.develop;

namespace core.script.function
{
	//获得情义等级
    [Document(
         Name = "GetFriendshipLevel",
         Prototype = "GetFriendshipLevel(var $heroID, var $friendID)",
		 Description = "获得情义等级",
         Return = "情义等级",
         Parameters = "$heroID: 要获取的英雄ID, $friendID: 情义英雄ID",
         Example = "GetFriendshipLevel(1, 2)")]
    public class GetFriendshipLevel : IFunction
    {
        private IExpression[] parameters;
        /// <summary>
        /// Value boxes this as a ushort.
        /// </summary>
        private ushort level;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
                return false;

            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            level = 0;
            uint heroID = 0;
            uint friendID = 0;
            // Both arguments are read as uint in order, first the hero ID and then the friend ID;
            // swapping them in the script swaps the roles passed to CFriendship.
            rt.GetParams(parameters, ref heroID, ref friendID);

            level = CFriendship.GetFriendshipLevel(heroID, friendID);
        }

        public Object Value
        {
            get { return level; }
        }
    }
}
