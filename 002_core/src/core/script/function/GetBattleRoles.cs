/*
 * Returns the heroes taking part in battle. When the system team manager has a team containing the
 * account's ID, Execute builds a new list from the hero lists of every role ID in that team.
 * Otherwise Value is set to the account's BattleHeros.
 */
using System;
using System.Collections.Generic;
using GameCore;
using core.script.expression;
using core.unit;
using core.skill;
using core.process;

namespace core.script.function
{
    [Document(
        Name = "GetBattleRoles",
        Prototype="GetBattleRoles()",
        Description = "获得已选择的侠客对象集合，可用于foreach语句中",
        Return = "侠客对象集合",
        Example = "GetBattleRoles()"
        )]
    public class GetBattleRoles : IFunction
    {
        /// <summary>
        /// Null until the first Execute.
        /// </summary>
        private List<CUnit> roles;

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
			//如果处理战斗结果，只需要已经参战者（自己队伍与别人）

			CTeamInfoMgr npcTeam = GameCore.CSingletonCore.Instance().Core.RelationProcessor.GetTeamInfoMgr(ETeamType.ETT_SYSTEM_TEAM);
			if( npcTeam != null )
			{
				CTeamInfo systemTeam = npcTeam.GetTeamInfoByRoleID(GameCore.CSingletonCore.Instance().Core.Account.GetAccountID());
				if( systemTeam != null )
				{
					List<ulong> idList = new List<ulong>();
					systemTeam.GetRoleIDList(idList);
					roles = new List<CUnit>();
					foreach(ulong id in idList)
					{
						// GetHeroList can return several units per role ID, and AddRange keeps
						// them all, in the order the IDs were listed.
						roles.AddRange(CSingletonCore.Instance().Core.UnitFactory.GetHeroList(id));
					}
					return;
				}
			}
			roles = CSingletonCore.Instance().Core.Account.BattleHeros;
        }
    }
}
