/*
 * Receives a bonus amount and passes it to the account's ArenaMgr through UpdateBonus. The payload
 * is a single ulong, marshalled and unmarshalled on its own, so that number is the whole body.
 * Clone copies it through the same round trip.
 */
using OBBENOR;

using GameCore;

[Protocol]
public class PtcG2CNtf_UpdateBonusYuanbao : CProtocol
{
    // Fields
    public const uint PROTOCOL_TYPE = 365;

    /// <summary>
    /// A 64-bit unsigned value, so it ranges from 0 to 18446744073709551615. It is zero after
    /// construction and after Clear.
    /// </summary>
    public ulong m_qwBonusYuanbao;

    // Method
    public PtcG2CNtf_UpdateBonusYuanbao() : base(365)
    {
        this.m_qwBonusYuanbao = 0;
        return;
    }

    public override void Clear()
    {
        this.m_qwBonusYuanbao = 0;
        return;
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData clone = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(clone);
        return clone;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateBonusYuanbao();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_UpdateBonusYuanbao";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// Returns true, as the arena data notice, the fight cooldown reset ack and the read battle
    /// info ack do; the drop, position, team and match handlers do not override it.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.Marshal(this.m_qwBonusYuanbao);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder builder = ((CStringBuilder)sb);
        builder.Marshal("PtcG2CNtf_UpdateBonusYuanbao{");
        builder.Marshal("m_qwBonusYuanbao = ");
        builder.Marshal(this.m_qwBonusYuanbao);
        builder.Marshal("}");
        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = ((CCore)pNetworkCallBack);
        // The value is forwarded without any range check; zero is passed on like any other amount.
        core.GetAccount().ArenaMgr.UpdateBonus(this.m_qwBonusYuanbao);
        return;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.UnMarshal(ref this.m_qwBonusYuanbao);
        return os;
    }
}
