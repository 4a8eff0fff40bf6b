/*
 * Works out a hero's star level from either a unit or a bare hero ID. With one argument it first
 * tries to read a unit. If that cast fails, the argument is taken as a hero ID and looked up among
 * the account's battle heroes, falling back to the hero development record. With a unit, an
 * optional second argument picks a template ID. Non-hero units then use the role table, the
 * player's own heroes are looked up by that ID, and other players' heroes report their own
 * HeroInfo.
 */
using System;
using core.script.expression;
using core.buff;
using GameCore;

namespace core.script.function
{
    //得到Hero的星级
    [Document(
         Name = "GetHeroStarLevel",
         Prototype="GetHeroStarLevel(var $unit, [var $tid])",
         Description = "获得目标的星级",
         Return="星级数字",
         Parameters="unit：需要获得的目标；tid: 需要获取的英雄ID，如果不填，就获取第一参数的星级",
         Example = "GetHeroStarLevel($target)或者GetHeroStarLevel($target, 101)")]
    public class GetHeroStarLevel : IFunction
    {
        private IExpression[] parameters;
        //获得Hero的星级，如果Unit不是Hero就返回默认的星级
        private ushort level;

        public bool Init(IExpression[] parameters)
        {
			if (parameters.Length != 1 && parameters.Length != 2)
				return false;
            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            // Every path that finds nothing leaves this 0.
            level = 0;

            CUnit unit = null;
            try
            {
                // An InvalidCastException here is how a uint hero ID is told apart from a unit.
                rt.GetParam(parameters[0], out unit);
            }
            catch (InvalidCastException)
            {
                // 只有第一个参数且类型为uint时合法
                if (parameters.Length == 1)
                {
                    uint heroID = 0;
                    rt.GetParam(parameters[0], out heroID);

                    unit = CSingletonCore.Instance().Core.Account.GetBattleHeroUnit(heroID);

                    if (unit != null && unit.HeroInfo != null)
                    {
                        level = unit.HeroInfo.m_wStarLevel;
                    }
                    else
                    {
                        level = CSingletonCore.Instance().Core.Account.HeroDevelop.GetHeroStarLevel(heroID);
                    }
                    return;
                }
                else
                    // 参数个数不为1个，类型又不是uint，那么只能是CUnit
                    // 能运行到这里说明第一个参数的类型是错的！
                    OBBENOR.CLogProcessor.Instance().LOG_CRI(
                        "Invalid parameter in GetHeroStarLevel!");
            }

            if (unit == null)
                return;

            // 获取当前玩家的出战英雄
            if (parameters.Length == 1 && unit.HeroInfo != null)
            {
                level = unit.HeroInfo.m_wStarLevel;
                return;
            }

            // 如果传参就先赋值给tid
            uint tid = unit.UnitTemplate.ID;
            // For example, GetHeroStarLevel($target, 101) replaces the target's own template ID
            // with 101 for the lookups below.
            if (parameters.Length >= 2)
            {
				rt.GetParam(parameters[1], out tid);
            }   

            // Also reached with one argument when the unit has no HeroInfo, using the unit's own
            // template ID.
            if (unit.UnitTemplate.nUnitType != EUnitType.EUT_HERO)//必定为怪物
            {
                level = CSingletonCore.Instance().Core.TableMgr.RoleTable.GetRoleTableCfg(tid).m_wStarLevel;
                return;
            }

            CUnit mainRole = CSingletonCore.Instance().Core.Account.CurHero;
            // A tid of 0 skips both branches and returns 0.
            if (tid != 0)
            {
                // 判断是否为玩家自己
                if (mainRole != null && mainRole.AccountID == unit.AccountID)
                {
                    // The unit shares an account with the current hero, so tid is resolved through
                    // this account: battle hero first, then the development record.
                    unit = CSingletonCore.Instance().Core.Account.GetBattleHeroUnit(tid); //获取指定英雄
                    if (unit != null  && unit.HeroInfo != null)
                    {
                        level = unit.HeroInfo.m_wStarLevel;
                        return;
                    }
                    level = 
                        CSingletonCore.Instance().Core.Account.HeroDevelop.GetHeroStarLevel(tid);
                    return;
                }

                // 对方如果处于探险状态，那么UnitTemplate.ID为0
                if (unit.HeroInfo != null)
                    level = unit.HeroInfo.m_wStarLevel;
            }
        }

        public Object Value
        {
            get { return level; }
        }
    }

}
