/*
 * Returns the kungfu level stored in a HeroInfo argument, or 0 when the argument is null; unlike
 * most functions here it takes hero info directly rather than a unit.
 */
using System;
using core.script.expression;
using core.buff;
using GameCore;

namespace core.script.function
{
    //得到Hero的Kungfu等级
    [Document(
         Name = "GetHeroKungfuLevel",
         Prototype="GetHeroKungfuLevel(var $heroInfo)",
         Description = "获得目标的星级",
         Return="星级数字",
         Parameters="$heroInfo：需要获得的目标",
         Example = "GetHeroKungfuLevel($heroInfo)")]
    public class GetHeroKungfuLevel : IFunction
    {
        private IExpression[] parameters;
        private ushort level;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;
            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            // Reset before reading so a null argument gives 0 and not the previous call's level.
            level = 0;
            HeroInfo info;
            rt.GetParam(parameters[0], out info);
            if (info == null)
                return;	
            level = info.m_wKungfuLevel;
        }

        public Object Value
        {
            get { return level; }
        }
    }

}
