/*
 * A client-to-game request with protocol type 323 that carries a slot byte, a level byte, a nested
 * hero team record and a trailing byte. The fields are declared at the end of the class. Marshal
 * and UnMarshal use that order, and MarshalString prints the three bytes as integers.
 */
using System;
using OBBENOR;

public class PtcC2GReq_StartYaBiao : CProtocol
{
    /// <summary>
    /// Allocates the team record here because Clear and UnMarshal both act on this instance in
    /// place. The byte fields start at 0 through C# field defaults.
    /// </summary>
    public PtcC2GReq_StartYaBiao() : base(PROTOCOL_TYPE)
    {
        m_oYaBiaoTeam = new HeroTeamInfo();
    }

    public const uint PROTOCOL_TYPE = 323;	// C->G 开始护镖请求

    public override string GetName()
    {
        return "PtcC2GReq_StartYaBiao";
    }

    public override ushort GetProfileLevel() { return 0; }

    public override void Clear()
    {
        this.m_btSlot = 0;
        this.m_btBiaoCheLevel = 0;
        // The team is cleared through its own Clear rather than replaced, so it must stay
        // non-null.
        this.m_oYaBiaoTeam.Clear();
        this.m_btSelectGold = 0;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_StartYaBiao();
    }

    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oData = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }

    //eMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        // Layout: byte slot, byte level, team record, byte gold choice. UnMarshal must read the
        // team without ref, between the second and third bytes.
        oOs.Marshal(this.m_btSlot);
        oOs.Marshal(this.m_btBiaoCheLevel);
        oOs.Marshal(this.m_oYaBiaoTeam);
        oOs.Marshal(this.m_btSelectGold);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref this.m_btSlot);
        oOs.UnMarshal(ref this.m_btBiaoCheLevel);
        oOs.UnMarshal(this.m_oYaBiaoTeam);
        oOs.UnMarshal(ref this.m_btSelectGold);
        return os;
    }

    //eMarshalString
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("PtcC2GReq_StartYaBiao").Marshal("{");
        // Each byte is cast to int so it prints as a number through the int overload.
        oSb.Marshal("m_btSlot = ").Marshal((int)this.m_btSlot);
        oSb.Marshal(", ");
        oSb.Marshal("m_btBiaoCheLevel = ").Marshal((int)this.m_btBiaoCheLevel);
        oSb.Marshal(", ");
        oSb.Marshal("m_oYaBiaoTeam = ").Marshal(this.m_oYaBiaoTeam);
        oSb.Marshal(", ");
        oSb.Marshal("m_btSelectGold = ").Marshal((int)this.m_btSelectGold);
        oSb.Marshal("}");
        return sb;
    }
    public Byte m_btSlot;	// 选择的镖车编号
    public Byte m_btBiaoCheLevel;	// 选择的镖车的等级
    public HeroTeamInfo m_oYaBiaoTeam;	// 护镖队伍
    /// <summary>
    /// Serialized last, after the team record.
    /// </summary>
    public Byte m_btSelectGold;	// 是否使用元宝加入战斗力 [可选字段]
}
