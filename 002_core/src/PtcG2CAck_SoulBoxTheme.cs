/*
 * Reply packet holding a result code and a soul box theme ID, written and read in that order.
 * Process only casts the callback to CCore, so receiving it changes no client state and posts no
 * message here. Clone makes an independent copy by marshalling into a new stream and unmarshalling
 * into a fresh instance from CreateData.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_SoulBoxTheme : CProtocol
{
    public const uint PROTOCOL_TYPE = 1054;
    public ECliRetCode m_eErrCode ;
    public uint m_dwSoulBoxThemeID ;

    

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The cast throws InvalidCastException when the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
    }

    /// <summary>
    /// The constructor of class
    /// </summary>
    public PtcG2CAck_SoulBoxTheme():base(1054)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwSoulBoxThemeID = 0;
    }
    
    override public string GetName()
    {
        return "PtcG2CAck_SoulBoxTheme";
    }

    override public ushort GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwSoulBoxThemeID = 0;
    }

    override public bool IsCanCache()
    {
        return true;
    }

    override public CData CreateData()
    {
        return new PtcG2CAck_SoulBoxTheme();
    }

    override public CData Clone()
    {
        COctetsStream oOctetsStream = new COctetsStream();
        CData oData = CreateData();
        oOctetsStream.Marshal(this);
        oOctetsStream.UnMarshal(oData);

        return oData;
    }

    override public IOctetsStream Marshal(IOctetsStream os)
    {
        // The order must mirror UnMarshal, since the stream holds values without field names.
        COctetsStream oOctects = (COctetsStream)os;
        oOctects.Marshal(m_eErrCode);
        oOctects.Marshal(m_dwSoulBoxThemeID);
        return os;
    }

    override public IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOctects = (COctetsStream)os;
        oOctects.UnMarshal(ref m_eErrCode);
        oOctects.UnMarshal(ref m_dwSoulBoxThemeID);
        return os;
    }

    override public IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("PtcG2CAck_SoulBoxTheme{");
        oSb.Marshal("m_eErrCode = ");
        oSb.Marshal(m_eErrCode.ToString());
        oSb.Marshal(", m_dwSoulBoxThemeID = ");
        oSb.Marshal(m_dwSoulBoxThemeID);
        oSb.Marshal("}");
        return sb;
    }

};
