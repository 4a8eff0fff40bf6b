/*
 * Defines the base for AI conditions built from config text, plus one condition that tests a
 * unit's NPC AI branch. Param trims the argument text, splits it on ';' and passes the pieces to
 * the subclass's _Param, which checks and stores them for later Check calls.
 */
using System;

namespace GameCore
{
    public abstract class CAiCondition
    {
        #region inherited

        public abstract string GetName();
        public abstract CAiCondition Create();
        public abstract bool Check(CUnit pUnit);
 
        #endregion

        public bool Param(string strParam)
        {
            // Empty argument text still splits into one empty piece, so a condition written
            // without brackets reaches _Param with the single element "".
            string[] strArrParam = strParam.Trim().Split(';');
            return _Param(strArrParam);
        }

        protected abstract bool _Param(string[] oVecArg);

        protected CAiCondition() { }
    }

    public class CAiBranch : CAiCondition
    {
        private String m_strBranch;

        public override string GetName()
        {
            return "Branch";
        }

        public override CAiCondition Create()
        {
            return new CAiBranch();
        }

        public override bool Check(CUnit pUnit)
        {
            // Returns false instead of reaching the controller when the unit has no AI manager, no
            // NPC controller, or an AI type other than EAT_NPC.
            if (pUnit.UnitAiMgr == null ||
                pUnit.UnitAiMgr.NpcAiCtrl == null ||
                pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }
            return pUnit.UnitAiMgr.NpcAiCtrl.HasBranch(m_strBranch);
        }

        protected override bool _Param(string[] oVecArg)
        {
            // Exactly one piece is required: "Branch(a)" stores "a", while "Branch(a;b)" has two
            // pieces and fails; with no brackets the single empty piece is stored as is.
            if (oVecArg.Length != 1)
            {
                return false;
            }

            m_strBranch = oVecArg[0];
            return true;
        }
    }
}
