/*
 * Carries a list of TeamApplyInfo entries as protocol 259. The list object is created once in the
 * constructor and kept for the life of the instance: Clear empties it in place and UnMarshal fills
 * it in place. Marshal writes the whole list, and Clone copies it through a stream round trip.
 */
using System;
using System.Collections.Generic;
using OBBENOR;


public class PtcM2CNtf_TeamApplyList : CProtocol
{
    public const uint PROTOCOL_TYPE = 259;

    public List<TeamApplyInfo> m_oApplyList;

    override public void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
    }

    public PtcM2CNtf_TeamApplyList() : base(PROTOCOL_TYPE)
    {
        // Clear and UnMarshal both work on this existing list, so it must never be null.
        m_oApplyList = new List<TeamApplyInfo>();
    }

    override public string GetName()
    {
        return "PtcM2CNtf_TeamApplyList";
    }

    override public UInt16 GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_oApplyList.Clear();
    }

    override public CData CreateData()
    {
        return new PtcM2CNtf_TeamApplyList();
    }

    override public CData Clone()
    {
        COctetsStream kOStream = new COctetsStream();

        CData kData = this.CreateData();
        kOStream.Marshal(this);
        kOStream.UnMarshal(kData);

        return kData;
    }

    override public IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
        kOS.Marshal(m_oApplyList);

        return os;
    }

    override public IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
        // The list is passed without ref, so the stream fills the existing list object instead of
        // assigning a new one.
        kOS.UnMarshal(m_oApplyList);

        return os;
    }

    override public IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder ksb = (CStringBuilder)sb;
        sb.Marshal("PtcM2CNtf_TeamApplyList{");
        sb.Marshal("m_oApplyList = ");
        // The list goes through the CStringBuilder cast, not the IStringBuilder parameter, to
        // reach the overload that takes the list.
        ksb.Marshal(m_oApplyList);
        sb.Marshal("}");

        return sb;
    }

}
