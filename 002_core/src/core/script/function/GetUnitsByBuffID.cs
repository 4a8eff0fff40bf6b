/*
 * Collects every scene unit that carries a given buff ID, optionally only where a given caster
 * added it. Execute builds a fresh list on each run and scans all units from the scene. It adds a
 * unit when its buff list holds the buff with a non-null owner and a matching adder.
 */
using System.Collections.Generic;
using core.script.expression;
using core.buff;
using GameCore;
using core.unit;

namespace core.script.function
{
    /// <summary>
    /// 获得被指定释放者(caster)释放的某个buff(buffid)的unit
    /// </summary>
    [Document(
         Name = "GetUnitsByBuffID",
         Prototype = "GetUnitsByBuffID(var $buffid, var $addByUnitID)",
         Description = "获得拥有某个buff的侠客对象集合，可用于foreach语句中",
         Return = "侠客对象集合",
         Example = "GetUnitsByBuffID(101, GetUnitID($caster))"
         )]
    public class GetUnitsByBuffID : IFunction
    {
        private IExpression[] parameters;

        private List<CUnit> roles;
        #region IFunction
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
                return false;

            this.parameters = parameters;

            return true;
        }

        public object Value
        {
            get { return roles; }
        }

        public void Execute(Runtime rt)
        {
            // A new list per run, so a list a script already holds is not changed by later calls;
            // with no scene it stays empty.
            roles = new List<CUnit>();
            //获得全体Unit
            //如果找到BuffID相同的则添加进入List
            //取出找到的List传回脚本

            CScene scene = GameCore.CSingletonCore.Instance().Core.Scene;
            if (scene != null)
            {
                uint casterID = 0;
                ushort buffid = 0;
                // Arguments fill in the order buffid, then casterID, matching the prototype.
                rt.GetParams(parameters, ref buffid, ref casterID);

                ICollection<CUnit> unitlist = CSingletonCore.Instance().Core.Scene.GetAllUnits();
                IEnumerator<CUnit> iter = unitlist.GetEnumerator();
                while (iter.MoveNext())
                {
                    CUnit unit = iter.Current;
                    BuffList bl = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
                    if (bl != null)
                    {
                        IBuffWrapper buffWrapper = bl.FindBuffByID(buffid);
                        if (buffWrapper != null && buffWrapper.Owner != null)
                        {
                            // casterID 0 accepts any adder; since FindBuffByID returns one
                            // wrapper, each unit is added at most once.
                            if (casterID == 0 || buffWrapper.AddByUnitID == casterID)
                            {
                                roles.Add(unit);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
