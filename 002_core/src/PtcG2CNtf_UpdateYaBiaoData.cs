/*
 * Carries one YaBiaoData block. Process treats the network callback as the CCore, fetches its
 * YaBiaoProcessor and hands it m_oYaBiaoData through UpdateYaBiaoData. Marshal and UnMarshal move
 * only that block, and Clone copies the instance by running it through both.
 */
using GameCore;
using OBBENOR;

// 更新押镖数据
public class PtcG2CNtf_UpdateYaBiaoData : CProtocol
{
    public PtcG2CNtf_UpdateYaBiaoData()
        : base(PROTOCOL_TYPE)
    {
        // This is the only field; Clear empties it in place instead of replacing it.
        m_oYaBiaoData = new YaBiaoData();
    }

    override public void Process(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID)
    {
        // The cast throws InvalidCastException if the callback is some other INetworkCallBack.
        CCore keCore = (CCore)pNetworkCallBack;

        YaBiaoProcessor keYaBiaoProcessor = keCore.GetYaBiao();

        // Passes the just-deserialized data on to the processor.
        keYaBiaoProcessor.UpdateYaBiaoData(m_oYaBiaoData);
    }

    override public string GetName()
    {
        return "PtcG2CNtf_UpdateYaBiaoData";
    }

    override public ushort GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_oYaBiaoData.Clear();
    }

    override public CData CreateData()
    {
        return new PtcG2CNtf_UpdateYaBiaoData();
    }

    override public CData Clone()
    {
        COctetsStream keOS = new COctetsStream();
        CData rkData = CreateData();
        keOS.Marshal(this);
        keOS.UnMarshal(rkData);
        return rkData;
    }

    override public IOctetsStream Marshal(IOctetsStream pkOS)
    {
        COctetsStream keOS = (COctetsStream)pkOS;
        keOS.Marshal(m_oYaBiaoData);
        return pkOS;
    }
    override public IOctetsStream UnMarshal(IOctetsStream pkOS)
    {
        COctetsStream keOS = (COctetsStream)pkOS;
        // Fills the existing object, which the constructor makes sure is not null.
        keOS.UnMarshal(m_oYaBiaoData);
        return pkOS;
    }

    override public IStringBuilder MarshalString(IStringBuilder pkSB)
    {
        CStringBuilder keSB = (CStringBuilder)pkSB;
        pkSB.Marshal("PtcG2CNtf_UpdateYaBiaoData{");
        pkSB.Marshal("m_oYaBiaoData = ");
        pkSB.Marshal(m_oYaBiaoData);
        pkSB.Marshal("}");
        return pkSB;
    }

    public const uint PROTOCOL_TYPE = 325; //  协议号: 325

    //@Begin Property
    //@End Property
    public YaBiaoData m_oYaBiaoData;
};
