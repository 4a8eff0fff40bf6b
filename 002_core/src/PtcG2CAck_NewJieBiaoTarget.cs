/*
 * Carries a success flag and a BiaoChe, and writes and reads them in that order. Process copies
 * m_bSuccess into a local and does nothing more. Clone copies the instance by serializing it and
 * deserializing into one made by CreateData.
 */
using GameCore;
using OBBENOR;

public class PtcG2CAck_NewJieBiaoTarget : CProtocol
{
    public PtcG2CAck_NewJieBiaoTarget()
        : base(PROTOCOL_TYPE)
    {
        m_bSuccess = false;
        // The constructor and Clear agree on the defaults: false and an emptied BiaoChe.
        m_oBiaoChe = new BiaoChe();
    }

    override public void Process(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID)
    {
        bool bSuccess = m_bSuccess;
    }

    override public string GetName()
    {
        return "PtcG2CAck_NewJieBiaoTarget";
    }

    override public ushort GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_bSuccess = false;
        m_oBiaoChe.Clear();
    }

    override public CData CreateData()
    {
        return new PtcG2CAck_NewJieBiaoTarget();
    }

    override public CData Clone()
    {
        COctetsStream keOS = new COctetsStream();
        CData rkData = CreateData();
        // UnMarshal fills the BiaoChe that the new instance's constructor made, so the clone does
        // not share it with the source.
        keOS.Marshal(this);
        keOS.UnMarshal(rkData);
        return rkData;
    }

    override public IOctetsStream Marshal(IOctetsStream pkOS)
    {
        COctetsStream keOS = (COctetsStream)pkOS;
        keOS.Marshal(m_bSuccess);
        keOS.Marshal(m_oBiaoChe);
        return pkOS;
    }
    override public IOctetsStream UnMarshal(IOctetsStream pkOS)
    {
        COctetsStream keOS = (COctetsStream)pkOS;
        // Same order as Marshal; a mismatch shifts every later field.
        keOS.UnMarshal(ref m_bSuccess);
        keOS.UnMarshal(m_oBiaoChe);
        return pkOS;
    }

    override public IStringBuilder MarshalString(IStringBuilder pkSB)
    {
        CStringBuilder keSB = (CStringBuilder)pkSB;
        pkSB.Marshal("PtcG2CAck_NewJieBiaoTarget{");
        pkSB.Marshal("m_bSuccess = ");
        pkSB.Marshal(m_bSuccess);
        pkSB.Marshal(", m_oBiaoChe = ");
        pkSB.Marshal(m_oBiaoChe);
        pkSB.Marshal("}");
        return pkSB;
    }

    public const uint PROTOCOL_TYPE = 328; //  协议号: 328

    //@Begin Property
    //@End Property
    public bool m_bSuccess;
    public BiaoChe m_oBiaoChe;
};
