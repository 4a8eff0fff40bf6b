/*
 * Builds the list of the account's battle heroes that are still alive. Execute clears a reused
 * list and adds each hero whose attribute component reports neither dead nor dying.
 */
using System;
using System.Collections.Generic;
using core.script.expression;
using core.unit;
using GameCore;

namespace core.script.function
{
    [Document(
        Name = "GetAccountRoles",
        Prototype="GetAccountRoles()",
        Description = "获得玩家自己所有英雄对象集合，可用于foreach语句中",
        Return = "英雄对象集合",
        Example = "GetAccountRoles()"
        )]
    public class GetAccountRoles : IFunction
    {
        /// <summary>
        /// Every Value read returns this same list object, and each Execute refills it, so a script
        /// that keeps it sees it change.
        /// </summary>
        private List<CUnit> roles = new List<CUnit>();

        public bool Init(IExpression[] parameters)
        {
            return true;
        }

        public Object Value
        {
            get { return roles; }
        }

        public void Execute(Runtime rt)
        {
            roles.Clear();

            List<CUnit>.Enumerator enu = GameCore.CSingletonCore.Instance().Core.Account.BattleHeros.GetEnumerator();
            while(enu.MoveNext())
            {
                IAttributes attrs = enu.Current.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                // Heroes with no attribute component are left out.
                if (attrs != null)
                {
                    if (!attrs.IsDead && !attrs.IsDying)
                    {
                        roles.Add(enu.Current);
                    }                
                }

            }
        }
    }
}
