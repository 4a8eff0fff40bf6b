/*
 * Applies a server notice for one section of a skill cast. The received CastSkillInfo is split
 * into per-target messages that are posted to the core message dispatcher. After that, the
 * caster's hit-combo recorder and the on-screen text of listed units are updated directly. The
 * lists are walked in a fixed order (hits, hurts, heals, hit-backs, hit-flys, charges, downs,
 * floats, forwards, flying bodies), so within one packet the dispatcher receives the messages in
 * that order. Marshal and UnMarshal carry only m_oInfo, and Clone copies the packet through them.
 */
using System;
using GameCore;
using core.skill;
using core.unit;
using OBBENOR;

using UINT8 = System.Byte;
using UINT32 = System.UInt32;
using UINT16 = System.UInt16;
using INT32 = System.Int32;
using INT64 = System.Int64;
using BOOL = System.Boolean;
using WORD = System.UInt16;
using DWORD = System.UInt32;
using FLOAT = System.Single;
using TCHAR = System.Char;
using CHAR = System.Char;
using WCHAR = System.Char;
using R3DFLOAT = System.Single;
using REALM_SIZE_T = System.Int32;
using XRSIZE_T = System.Int32;
using BYTE = System.Byte;
using UINT = System.UInt32;
using NidType = System.UInt32;
using TerrIDType = System.UInt32;
using ULONG = System.UInt32;
using LONG = System.Int32;
using __int64 = System.Int64;
using __TCHAR = System.Char;
using UCHAR = System.Char;
using INT16 = System.Int16;
using UInt = System.UInt32;

public class PtcG2CNtf_CastSkillSection : CProtocol
{
    /// <summary>
    /// Passes the same number as PROTOCOL_TYPE to the base. It allocates m_oInfo here so that
    /// Process, Clear and UnMarshal can use it without a null check.
    /// </summary>
    public PtcG2CNtf_CastSkillSection() : base(504)
    {
        m_oInfo = new CastSkillInfo();
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        // The callback is cast straight to CCore, so any other INetworkCallBack implementation
        // makes this throw InvalidCastException.
        CCore pxCore = (CCore)pNetworkCallBack;
        for (int i = 0; i < m_oInfo.m_oHit.Count; i++)
        {
            SkillHit oHit = m_oInfo.m_oHit[i];
            // Caster ID, skill ID and skill level come from m_oInfo itself and are shared by every
            // hit; the remaining arguments come from the hit entry.
            var hitMessage = new core.skill.SkillHitMessage(
                m_oInfo.m_dwCasterID, oHit.m_dwTargetID, 
                m_oInfo.m_wSkillID, m_oInfo.m_wSkillLevel, 
                oHit.m_nDamage, oHit.m_eDamageType, 
                oHit.m_nPresentID, oHit.m_eResult);
            // When the message's Target is null, the hit is not posted and its absorb flag is not
            // acted on either.
            if (hitMessage.Target != null)
            {
                pxCore.MessageDispatcher.PostMessage(hitMessage);
                if (oHit.m_bAbsorb)
                {
                    // Posted right after its hit message, so in dispatch order the absorb follows
                    // the hit for the same target.
                    var absorbMessage = new core.skill.SkillAbsorbMessage(hitMessage.Target);
                    pxCore.MessageDispatcher.PostMessage(absorbMessage);
                }
            }
        }
        for (int i = 0; i < m_oInfo.m_oHurt.Count; i++)
        {
            SkillHurt oHurt = m_oInfo.m_oHurt[i];
            // Only hits check a target; hurt, heal, hit-back, hit-fly, charge, down, float and
            // forward entries are posted without one.
            var hurtMessage = new core.skill.SkillHurtMessage(
                m_oInfo.m_dwCasterID, oHurt.m_dwTargetID);
            pxCore.MessageDispatcher.PostMessage(hurtMessage);
        }

        for (int i = 0; i < m_oInfo.m_oHeal.Count; i++)
        {
            SkillHeal oHeal = m_oInfo.m_oHeal[i];
            // Heal entries carry their own healer ID instead of the packet's caster ID.
            var healMessage = new core.skill.SkillHealMessage(
                oHeal.m_dwHealerID, oHeal.m_dwPatientID, 
                oHeal.m_nValue, oHeal.m_nPresentID);
            pxCore.MessageDispatcher.PostMessage(healMessage);
        }
        for (int i = 0; i < m_oInfo.m_oHitBack.Count; i++)
        {
            HitBack oHitBack = m_oInfo.m_oHitBack[i];
            var hitBackMessage = new core.skill.SkillHitBackMessage(
                m_oInfo.m_dwCasterID, oHitBack.m_dwTargetID,
                oHitBack.m_oDestination, oHitBack.m_fDuration);
            pxCore.MessageDispatcher.PostMessage(hitBackMessage);
        }
        for (int i = 0; i < m_oInfo.m_oHitFly.Count; i++)
        { 
            HitFly oHitFly = m_oInfo.m_oHitFly[i];
            var hitFlyMessage = new core.skill.SkillHitFlyMessage(
                m_oInfo.m_dwCasterID, oHitFly.m_dwTargetID, 
                oHitFly.m_oDestination, oHitFly.m_fMoveDuration, 
                oHitFly.m_fTotalDuration);
            pxCore.MessageDispatcher.PostMessage(hitFlyMessage);
        }
        for (int i = 0; i < m_oInfo.m_oCharge.Count; i++)
        {
            SkillCharge oCharge = m_oInfo.m_oCharge[i];
            // The third argument is a fixed 0; every other value comes from the caster ID or the
            // charge entry.
            var chargeMessage = new core.skill.SkillChargeMessage(
                m_oInfo.m_dwCasterID, oCharge.m_dwTargetID, 0,
                oCharge.m_bCheckBBox, oCharge.m_fSpeedOrTime,
                oCharge.m_eType, oCharge.m_fMaxTime);
                pxCore.MessageDispatcher.PostMessage(chargeMessage);
        }
        for (int i = 0; i < m_oInfo.m_oDown.Count; i++) 
        {
            SkillDown oDown = m_oInfo.m_oDown[i];
            var downMessage = new core.skill.SkillDownMessage(
                m_oInfo.m_dwCasterID, oDown.m_dwTargetID, oDown.m_fDuration);
                pxCore.MessageDispatcher.PostMessage(downMessage);
        }
        for (int i = 0; i < m_oInfo.m_oFloat.Count; i++)
        {
            SkillFloat oFloat = m_oInfo.m_oFloat[i];
            var floatMessage = new core.skill.SkillFloatMessage(
                m_oInfo.m_dwCasterID, oFloat.m_dwTargetID, oFloat.m_fDuration);
                pxCore.MessageDispatcher.PostMessage(floatMessage);
        }
        for (int i = 0; i < m_oInfo.m_oForward.Count; i++)
        {
            SkillForward oForward = m_oInfo.m_oForward[i];
            // Forward entries have no target ID; only the caster, a destination, a duration and
            // the through flag are passed.
            var forwardMessage = new core.skill.SkillForwardMessage(
                m_oInfo.m_dwCasterID, oForward.m_oDestination, 
                oForward.m_fDuration, oForward.m_bForwardThrough);
                pxCore.MessageDispatcher.PostMessage(forwardMessage);
        }
        for (int i = 0; i < m_oInfo.m_oFlyingBody.Count; i++)
        {
            UInt32 dwFlyingBodyID = m_oInfo.m_oFlyingBody[i];
            // Each entry is a bare flying body ID, paired with the caster in a core.unit message
            // rather than a core.skill one.
            var flyingBodyMessage = new core.unit.FlyingBodyMessage(
                m_oInfo.m_dwCasterID, dwFlyingBodyID);
            pxCore.MessageDispatcher.PostMessage(flyingBodyMessage);
        }
        // The caster is looked up in the scene only after all messages are posted. If the caster
        // or its HitComboRecorder is missing, this packet's combo values are dropped.
        CUnit pxCaster = pxCore.Scene.GetUnit(m_oInfo.m_dwCasterID);
        if (pxCaster != null)
        {
            HitComboRecorder hitComboRecorder = (pxCaster.GetComponent(
                EUnitComponentType.HitComboRecorder)
                as HitComboRecorder);
            if (hitComboRecorder != null)
            {
                // SetCombo is called once per entry, in list order.
                for (int i = 0; i < m_oInfo.m_oHitCombo.Count; i++)
                    hitComboRecorder.SetCombo(m_oInfo.m_oHitCombo[i]);
            }
        }
        for (int i = 0; i < m_oInfo.m_oMessage.Count; i++)
        {
            var messageList = m_oInfo.m_oMessage;
            // Each text entry names its own unit. An entry whose unit is absent from the scene or
            // has no UnitAiMgr is skipped without stopping the rest.
            CUnit targetUnit = pxCore.Scene.GetUnit(messageList[i].m_dwUnitID);
            if (targetUnit != null && targetUnit.UnitAiMgr != null)
            {
                targetUnit.UnitAiMgr.PlayTextOnScreen(
                    messageList[i].m_strMessage, messageList[i].m_bIsBlue
                    );
            }
        }
    }

    public override string GetName(){ return "PtcG2CNtf_CastSkillSection"; } 

    public override ushort GetProfileLevel(){ return 3; } 

    /// <summary>
    /// Empties the existing m_oInfo rather than replacing it, so the object allocated in the
    /// constructor stays in use.
    /// </summary>
    public override void Clear()
    {
        m_oInfo.Clear();
    }

    public override CData CreateData(){ return new PtcG2CNtf_CastSkillSection(); } 

    /// <summary>
    /// Copies by round trip: this packet is written to a fresh stream and read back into a new
    /// instance from CreateData. The copy is therefore only as complete as Marshal and UnMarshal.
    /// </summary>
    public override CData Clone(){
        COctetsStream _os_ = new COctetsStream();
        CData ret = CreateData() ;
        _os_.Marshal(this);
        _os_.UnMarshal(ret);
        return ret ;
    }

    /// <summary>
    /// The wire body is m_oInfo alone; UnMarshal reads it back into the same object.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.Marshal(m_oInfo);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(m_oInfo);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb){
        CStringBuilder ossb = (CStringBuilder)sb;
        ossb.Marshal("PtcG2CNtf_CastSkillSection{");

        ossb.Marshal("m_oInfo = ");
        ossb.Marshal(m_oInfo);

        ossb.Marshal("}");
        return sb;
    }

    public const UInt32 PROTOCOL_TYPE = 504;

    public CastSkillInfo m_oInfo;
};
