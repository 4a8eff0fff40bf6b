/*
 * Carries a title string and a content string from the server for a dialog. Both strings start
 * empty, are written and read with the title first, and are reset to empty by Clear. Clone copies
 * the message through a temporary stream using that same order.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_ShowDialog : CProtocol
{
    // -- Constructor
    public PtcG2CNtf_ShowDialog() : base(PtcG2CNtf_ShowDialog.PROTOCOL_TYPE)
    {
        // Empty strings are used instead of null, so an unfilled message still has a value for
        // each field when marshalled or printed.
        m_strTitle = "";
        m_strContent = "";
    }

    // -- Implementation
    public override string GetName()
    {
        return "PtcG2CNtf_ShowDialog";
    }

    // -- Properties
    public const uint PROTOCOL_TYPE = 719;

    public string m_strTitle;
    public string m_strContent;

    #region override
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }
    
    public override ushort GetProfileLevel()
    {
        // Returns 3, where every other handler in this set returns 0.
        return 3;
    }
    
    public override void Clear()
    {
        // Resets both strings to empty, matching the constructor, so a cleared message looks the
        // same as a new one.
        m_strTitle = "";
        m_strContent = "";
    }
    
    public override bool IsCanCache()
    {
        return true;
    }


    public override CData CreateData()
    {
        return new PtcG2CNtf_ShowDialog();
    }


    public override CData Clone()
    {
        COctetsStream pOs = new COctetsStream();
        CData pData = CreateData();

        pOs.Marshal(this);
        pOs.UnMarshal(pData);

        return pData;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream pOs = (COctetsStream)os;
        // The title is written before the content, and UnMarshal reads them in that same order.
        // Reordering only one side would swap the two strings on decode.
        pOs.Marshal(m_strTitle);
        pOs.Marshal(m_strContent);
        return pOs;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream pOs = (COctetsStream)os;
        pOs.UnMarshal(ref m_strTitle);
        pOs.UnMarshal(ref m_strContent);
        return pOs;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder pSb = (CStringBuilder)sb;
        // Builds the message name, then each field as name = value separated by a comma, all
        // inside braces.
        pSb.Marshal("PtcG2CNtf_ShowDialog{");
        pSb.Marshal("m_strTitle = ");
        pSb.Marshal(m_strTitle);
        pSb.Marshal(", m_strContent = ");
        pSb.Marshal(m_strContent);
        pSb.Marshal("}");
        return sb;
    }
    #endregion
}
