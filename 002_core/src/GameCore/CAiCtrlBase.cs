/*
 * Base for AI controllers tied to one unit: it gives access to the shared core and to the unit,
 * and forwards pausing and resuming to the unit's AI manager.
 */
namespace GameCore
{
    public class CAiCtrlBase
    {
        protected CUnit m_pUnit;

        /// <summary>
        /// 取得core
        /// </summary>
        public CCore Core { get { return CSingletonCore.Instance().Core; } }

        /// <summary>
        /// 取得unit
        /// </summary>
        public CUnit Unit { get { return m_pUnit; } }

        public CAiCtrlBase(CUnit pUnit)
        {
            m_pUnit = pUnit;
        }

        public void PauseAi()
        {
            m_pUnit.UnitAiMgr.PauseAi();
        }

        public void ResumeAi()
        {
            m_pUnit.UnitAiMgr.ResumeAi();
        }
    }
}
