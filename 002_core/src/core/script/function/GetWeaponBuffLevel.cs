/*
 * Script function that returns the level of a hero's weapon passive buff as a ushort. It reads one
 * HeroInfo argument and, when that argument is not null, asks WeaponMgr.GetBuffLevel for the
 * level.
 */
using core.item;
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "GetWeaponBuffLevel",
        Prototype = "GetWeaponBuffLevel(var $heroInfo)",
        Description = "获得装备神兵被动技能的等级",
        Return = "UINT16等级",
        Parameters = "heroInfo: 英雄信息",
        Example = "var $level := GetWeaponBuffLevel($heroInfo)")]
    public class GetWeaponBuffLevel : IFunction
    {
        private IExpression[] parameters;
        private ushort result;

        #region IFunction members
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;
            return true;
        }
        #endregion

        #region IExpression members
        public object Value
        {
            get { return result; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            // Reset on every call, so a null HeroInfo gives 0.
            result = 0;
            HeroInfo heroInfo;
            rt.GetParam(parameters[0], out heroInfo);
            // The object cast makes this a reference null test rather than any == defined on
            // HeroInfo.
            if ((object)heroInfo != null)
                result = WeaponMgr.GetBuffLevel(heroInfo);
        }
        #endregion
    }
}
