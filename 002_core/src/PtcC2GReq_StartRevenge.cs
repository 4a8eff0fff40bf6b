/*
 * A client-to-game request with protocol type 368 that carries three values: a cart ID, a robber
 * ID and that robber's index. The fields are declared after the methods. They are serialized,
 * reset and printed in the same order: cart, robber, index.
 */
using System;
using OBBENOR;

public class PtcC2GReq_StartRevenge : CProtocol
{
    /// <summary>
    /// Registers type 368 with the base class; the three fields start at 0 through C# field
    /// defaults.
    /// </summary>
    public PtcC2GReq_StartRevenge() : base(PROTOCOL_TYPE) { }

    public const uint PROTOCOL_TYPE = 368;	// C->G 发起复仇

    public override string GetName()
    {
        return "PtcC2GReq_StartRevenge";
    }

    public override ushort GetProfileLevel() { return 0; }

    /// <summary>
    /// Zeroes all three fields so a reused instance starts with no leftover target.
    /// </summary>
    public override void Clear()
    {
        this.m_qwBiaoCheID = 0;
        this.m_qwRobber = 0;
        this.m_nRobberIndex = 0;
    }

    public override bool IsCanCache() { return true; }

    public override CData CreateData()
    {
        return new PtcC2GReq_StartRevenge();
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
        // Layout: UInt64 cart ID, UInt64 robber, Int32 index. UnMarshal reads the same sequence by
        // ref.
        oOs.Marshal(this.m_qwBiaoCheID);
        oOs.Marshal(this.m_qwRobber);
        oOs.Marshal(this.m_nRobberIndex);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref this.m_qwBiaoCheID);
        oOs.UnMarshal(ref this.m_qwRobber);
        oOs.UnMarshal(ref this.m_nRobberIndex);
        return os;
    }

    //eMarshalString
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("PtcC2GReq_StartRevenge").Marshal("{");
        oSb.Marshal("m_qwBiaoCheID = ").Marshal(this.m_qwBiaoCheID);
        oSb.Marshal(", ");
        oSb.Marshal("m_qwRobber = ").Marshal(this.m_qwRobber);
        oSb.Marshal(", ");
        oSb.Marshal("m_nRobberIndex = ").Marshal(this.m_nRobberIndex);
        oSb.Marshal("}");
        return sb;
    }
    public UInt64 m_qwBiaoCheID;	// 复仇镖车ID
    public UInt64 m_qwRobber;	// 劫镖人
    /// <summary>
    /// Signed Int32, unlike the two unsigned IDs above; 0 is both its default and its reset value.
    /// </summary>
    public Int32 m_nRobberIndex;	// 该劫镖人的编号
}
