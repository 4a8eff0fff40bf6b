/*
 * Turns the owner's local skill events into network messages: a skill start becomes call 500, a
 * failed skill becomes protocol 501, and a section end becomes protocol 502. Init registers three
 * instance handlers on the owner's dispatcher, and UnInit removes them before clearing Owner. Each
 * handler drops messages about other casters and about casters outside any scene or in an offline
 * scene. The start and failure handlers also drop messages whose Stage is SkillSource.Server.
 */
using System;
using core.unit;
using GameCore;
using core.message;

namespace core.skill
{
    public class SkillProtocolSender : IUnitComponent
    {
        #region IUnitComponent Members

        public EUnitComponentType Type
        {
            get { return EUnitComponentType.SkillProtocolSender; }
        }

        public CUnit Owner
        {
            get;
            private set;
        }

        public bool Init(CUnit unit)
        {
            Owner = unit;
            Dispatcher dis = Owner.Core.MessageDispatcher;
            dis.AddHandler(MessageType.SkillBegin, OnBegin);
            dis.AddHandler(MessageType.SkillStateChanged, OnCancel);
            dis.AddHandler(MessageType.SkillSectionEnd, OnSectionEnd);
            return true;
        }

        public void UnInit()
        {
            Dispatcher dispatcher = Owner.Core.MessageDispatcher;
            dispatcher.RemoveHandler(MessageType.SkillSectionEnd, OnSectionEnd);
            dispatcher.RemoveHandler(MessageType.SkillStateChanged, OnCancel);
            dispatcher.RemoveHandler(MessageType.SkillBegin, OnBegin);
            Owner = null;
        }

        /// <summary>
        /// The start goes through CallRpc rather than SendProtocol; the template object comes from
        /// the core and is filled in before sending.
        /// </summary>
        private void OnBegin(Message msg)
        {
            SkillBeginMessage sbm = msg as SkillBeginMessage;
            if (sbm.Caster == null
                || !object.ReferenceEquals(Owner, sbm.Caster)
                || sbm.Caster.Scene == null
                || sbm.Caster.Scene.IsOfflineScene
                || sbm.Stage == SkillSource.Server)
                return;

            SkillBeginArg arg = Owner.Core.GetSendProtocolTemplate(500u) as SkillBeginArg;
            arg.m_wSkillID = sbm.Skill.ID;
            Owner.Core.CallRpc(500u, arg, false);
        }

        private void OnCancel(Message msg)
        {
            SkillStateChangedMessage scm = msg as SkillStateChangedMessage;
            if (scm.Caster == null
                || !object.ReferenceEquals(Owner, scm.Caster) 
                || scm.Caster.Scene == null
                || scm.Caster.Scene.IsOfflineScene
                || scm.Stage == SkillSource.Server)
                return;
            // Only a change to Failed is reported; any other state change sends nothing.
            if (scm.NewState == core.process.ProcessState.Failed)
            {
                PtcC2GNtf_CancelSkill arg = Owner.Core.GetSendProtocolTemplate(501u) as PtcC2GNtf_CancelSkill;
                arg.m_wSkillID = scm.Skill.ID;
                Owner.Core.SendProtocol(arg, false);
            }
        }

        /// <summary>
        /// There is no Stage check here, so section ends from any source are sent once the other
        /// conditions hold.
        /// </summary>
        private void OnSectionEnd(Message msg)
        {
            SkillSectionEndMessage sem = msg as SkillSectionEndMessage;
            if (sem.Caster == null
                || !object.ReferenceEquals(Owner, sem.Caster) 
                || sem.Caster.Scene == null
                || sem.Caster.Scene.IsOfflineScene)
                return;
            PtcC2GNtf_CastSkillSection arg = Owner.Core.GetSendProtocolTemplate(502u) as PtcC2GNtf_CastSkillSection;
            arg.m_wSkillID = sem.Skill.ID;
            arg.m_wNextSkillID = sem.NextSkillID;
            // m_dwMagic is BeginTime XORed with the skill ID; for example, BeginTime 1000 and
            // skill 3 give 1003.
            arg.m_dwMagic = sem.BeginTime ^ arg.m_wSkillID;
            Owner.Core.SendProtocol(arg, false);
        }

        public void PostInit()
        {
        }

        #endregion
    }
}
