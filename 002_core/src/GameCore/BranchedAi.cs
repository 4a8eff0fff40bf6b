/*
 * Defers posting a message: when the timer fires it halts every NPC's movement, stops the current
 * hero's skill and path movement, posts the bound message and then removes itself from the timer
 * manager. It also defines the AI effects, which are small commands that act on a unit's NPC AI
 * controller. Each effect turns one parameter string into fields and applies them in Execute.
 * Param must run before Execute, because Execute only reads what _Param stored. Every effect
 * except InsertSkill also requires the unit's AI type to be EAiType.EAT_NPC.
 */
using core;
using core.buff;
using core.message;
using core.skill;
using core.unit;
using core.process;
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// 延迟post的计时器类，比如要传送某个玩家之前，先delay一个规定的时间（用于播放一些特效）再传送。
    /// </summary>
    public class CDelayPostMessageTimer : CTimer
    {
        /// <summary>
        /// Set only by Bind and read when the timer fires, so Bind must be called before the timer
        /// runs for a real message to be posted.
        /// </summary>
        private Message msg = null;

        public CDelayPostMessageTimer()
        { }

        public void Bind(Message m)
        {
            this.msg = m;
        }

        /// <summary>
        /// If there is no scene it returns at once, posting nothing and leaving the timer
        /// registered. Otherwise it stops NPCs, then the hero's skill, then the hero's path
        /// movement, and only after that posts the message.
        /// </summary>
        public override void OnTimer()
        {
            if (CSingletonCore.Instance().Core.Scene == null)
            {
                return;
            }
            //停止所有NPC的移动
            if (CSingletonCore.Instance().Core.Scene != null)
            {
                // The null test above already returned on a missing scene, so this call runs every
                // time control gets here.
                CSingletonCore.Instance().Core.Scene.StopAllNpcMove();
            }

            //先停止移动
            if( CSingletonCore.Instance().Core.Account != null &&
                CSingletonCore.Instance().Core.Account.CurHero != null &&CSingletonCore.Instance().Core.Account.CurHero.UnitAiMgr != null)
                CSingletonCore.Instance().Core.Account.CurHero.UnitAiMgr.StopSkillImmediately();
            // This line runs only when the Account and CurHero are set.
            if( CSingletonCore.Instance().Core.Account != null &&
                CSingletonCore.Instance().Core.Account.CurHero != null)
                CSingletonCore.Instance().Core.PathMgr.StopMove( CSingletonCore.Instance().Core.Account.CurHero, true);
            //然后postMessage，触发新地图的load
            CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);

            // Killing the timer after the post makes each firing with a scene happen once; the
            // early return above skips this line.
            CSingletonCore.Instance().Core.TimerMgr.KillTimer(this);
        }
    }


    //执行Ai效果,效果抽象基类.
    public abstract class CAiEffect
    {
        /// <summary>
        /// Fixed name for the effect kind; each subclass returns a constant string.
        /// </summary>
        public abstract string GetName();

        /// <summary>
        /// Returns a new, unconfigured instance of the same subclass, so each use can hold its own
        /// parsed parameters.
        /// </summary>
        public abstract CAiEffect Create();

        /// <summary>
        /// Splits on ';' and trims every piece before _Param sees it; for example " 3 ; 5 " becomes
        /// ["3", "5"]. An empty string still yields one empty argument, so the one-argument effects
        /// accept it, while numeric ones pass "" to Parse, which throws.
        /// </summary>
        public bool Param(string strParam)
        {
            string[] astrArg = strParam.Trim().Split(';');
            for (int i = 0; i < astrArg.Length; ++i)
            {
                astrArg[i] = astrArg[i].Trim();
            }
            return _Param(astrArg);
        }

        /// <summary>
        /// Returns false when the argument count does not fit. The numeric subclasses use Parse,
        /// which throws on non-numeric text instead of returning false.
        /// </summary>
        protected abstract bool _Param(string[] oVecArg);

        /// <summary>
        /// Returns false when the unit lacks the controller the effect needs, and otherwise returns
        /// the controller's answer.
        /// </summary>
        public abstract bool Execute(CUnit pUnit);

    }

    // OpenBranch(1) :打开分支1
    public class CAiOpenBranch : CAiEffect
    {
        private string m_strBranch;

        public override string GetName()
        {
            return "OpenBranch";
        }

        public override CAiEffect Create()
        {
            return new CAiOpenBranch();
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            // Stored as given, with no check against existing branch names at parse time.
            m_strBranch = oVecArg[0];

            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null ||
                pUnit.UnitAiMgr.NpcAiCtrl == null ||
                pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }

            // The controller's answer is passed straight back, so an unknown branch shows up as
            // false here.
            return pUnit.UnitAiMgr.NpcAiCtrl.OpenBranch(m_strBranch);
        }

    }

    // CloseBranch(1) :关闭分支1
    public class CAiCloseBranch : CAiEffect
    {
        private string m_strBranch;

        public override string GetName()
        {
            return "CloseBranch";
        }

        public override CAiEffect Create()
        {
            return new CAiCloseBranch();
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            m_strBranch = oVecArg[0];

            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null ||
                pUnit.UnitAiMgr.NpcAiCtrl == null ||
                pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }

            // Same checks as OpenBranch; only the controller call differs.
            return pUnit.UnitAiMgr.NpcAiCtrl.CloseBranch(m_strBranch);
        }

    }

    // InsertSkill(a,b):在优先技能列表中插入多个技能 a,b技能ID，可配置多个
    public class CAiInsertSkill : CAiEffect
    {
        private List<uint> m_oVecSkillID = new List<uint>();

        public override string GetName()
        {
            return "InsertSkill";
        }

        public override CAiEffect Create()
        {
            return new CAiInsertSkill();
        }

        protected override bool _Param(string[] oVecArg)
        {
            // Clearing first makes a second Param call replace the list rather than extend it.
            m_oVecSkillID.Clear();
            for(int i = 0; i < oVecArg.Length; ++i)
            {
                // Any number of IDs is accepted; for example "101;102" stores 101 and then 102.
                uint skillID = uint.Parse(oVecArg[i]);
                m_oVecSkillID.Add(skillID);
            }
            return true;
        }

        /// <summary>
        /// Needs only a controller, not the EAT_NPC type. It returns true whenever the controller
        /// exists, even when the list is empty.
        /// </summary>
        public override bool Execute(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null ||
                pUnit.UnitAiMgr.NpcAiCtrl == null)
            {
                return false;
            }

            for (int i = 0; i < m_oVecSkillID.Count; ++i)
            {
                // IDs are inserted in the configured order, each with false as the second
                // argument.
                pUnit.UnitAiMgr.NpcAiCtrl.InsertPrioritySkillID(m_oVecSkillID[i], false);
            }

            return true;

        }
    }

    // StartPoll(index):激活index的心跳
    public class CAiStartPoll : CAiEffect
    {
        private int m_nIndex;

        public override string GetName()
        {
            return "StartPoll";
        }

        public override CAiEffect Create()
        {
            return new CAiStartPoll();
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            // Signed index with no range check here; the controller decides what a bad index
            // means.
            m_nIndex = int.Parse(oVecArg[0]);

            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null ||
                pUnit.UnitAiMgr.NpcAiCtrl == null ||
                pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }

            // StartPoll, StopPoll and ResetPoll share this parse-one-index, check-NPC, forward
            // shape.
            return pUnit.UnitAiMgr.NpcAiCtrl.StartPoll(m_nIndex);
        }
    }

    // StopPoll(index):停止index的心跳
    public class CAiStopPoll : CAiEffect
    {
        private int m_nIndex;

        public override string GetName()
        {
            return "StopPoll";
        }

        public override CAiEffect Create()
        {
            return new CAiStopPoll();
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            m_nIndex = int.Parse(oVecArg[0]);

            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null ||
                pUnit.UnitAiMgr.NpcAiCtrl == null ||
                pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }

            return pUnit.UnitAiMgr.NpcAiCtrl.StopPoll(m_nIndex);
        }
    }

    // ResetPoll(index):重置index的心跳计时器
    public class CAiResetPoll : CAiEffect
    {
        private int m_nIndex;

        public override string GetName()
        {
            return "ResetPoll";
        }

        public override CAiEffect Create()
        {
            return new CAiResetPoll();
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            m_nIndex = int.Parse(oVecArg[0]);

            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null ||
                pUnit.UnitAiMgr.NpcAiCtrl == null ||
                pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }

            return pUnit.UnitAiMgr.NpcAiCtrl.ResetPoll(m_nIndex);
        }
    }

    // ChangeMainSkillList(index): 切换为 index主技能列表
    public class CAiChangeMainSkillList : CAiEffect
    {
        private int m_nIndex;

        public override string GetName()
        {
            return "ChangeMainSkillList";
        }

        public override CAiEffect Create()
        {
            return new CAiChangeMainSkillList();
        }

        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            m_nIndex = int.Parse(oVecArg[0]);

            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null ||
                pUnit.UnitAiMgr.NpcAiCtrl == null ||
                pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }

            // The new list index goes to the controller, and its result is returned unchanged.
            return pUnit.UnitAiMgr.NpcAiCtrl.ChangeMainSkillList(m_nIndex);
        }

    }
}
