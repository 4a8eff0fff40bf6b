// 类
namespace OBBENOR
{
    // 空条件
    internal class CEmptyCondtion : CConditionBase
    {
        public CEmptyCondtion()
        {

        }
        public override string GetConditionName()
        {
            return "";
        }

        /// <summary>
        /// A new instance is enough, since this condition holds no state beyond the base defaults.
        /// </summary>
        public override OBBENOR.CConditionBase CreateCopy()
        {
            CEmptyCondtion CondEmpty = new CEmptyCondtion();
            return CondEmpty;
        }
        protected override bool _DefineParam(CStringTable roStringTable)
        {
            // It takes no arguments, so defining them always succeeds.
            return true;
        }

        protected override bool _Check(IAiUnit pAiUnit)
        {
            // It passes for any unit.
            return true;
        }
    }
}
