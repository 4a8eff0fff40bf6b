/*
 * Acknowledges a read of battle info with no body and tells the account's ArenaMgr to run
 * ReadBattleInfo. Marshal and UnMarshal write and read no fields, so Clone simply yields a fresh
 * empty instance. Processing depends only on the packet arriving.
 */
using OBBENOR;

using GameCore;

[Protocol]
public class PtcM2CAck_ReadBattleInfo : CProtocol
{
    // Fields
    public const uint PROTOCOL_TYPE = 472;

    // Method
    public PtcM2CAck_ReadBattleInfo() : base(472)
    {
        return;
    }

    public override void Clear()
    {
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
        return new PtcM2CAck_ReadBattleInfo();
    }

    public override string GetName()
    {
        return "PtcM2CAck_ReadBattleInfo";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast still runs even though nothing is written, so a stream that is not a
        // COctetsStream throws InvalidCastException.
        COctetsStream stream = ((COctetsStream)os);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder builder = ((CStringBuilder)sb);
        builder.Marshal("PtcM2CAck_ReadBattleInfo{");
        builder.Marshal("}");
        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = ((CCore)pNetworkCallBack);
        // No field guards this call; the cast throws InvalidCastException if the callback is not a
        // CCore.
        core.GetAccount().ArenaMgr.ReadBattleInfo();
        return;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        return os;
    }
}
