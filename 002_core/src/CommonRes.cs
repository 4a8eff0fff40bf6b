/*
 * A response record that carries only a result code. Marshal and UnMarshal move it through a
 * COctetsStream, Clone copies it by round trip through a new stream, and MarshalString renders it
 * as CommonRes{m_eResult = …}.
 */
using OBBENOR;
using System.Net.Sockets;
using Proxy = OBBENOR;

public partial class CommonRes : CData
{
    public ECliRetCode m_eResult;

    public CommonRes()
    {
        // ECRC_SUCCESS is the default here and in Clear, so an unset response reads as success.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override CData CreateData() { return new CommonRes(); }
    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oClone = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oClone);
        return oClone;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_eResult);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_eResult);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("CommonRes{");
        oSb.Marshal("m_eResult = ");
        oSb.Marshal(m_eResult.ToString());
        oSb.Marshal("}");
        return sb;
    }
}
