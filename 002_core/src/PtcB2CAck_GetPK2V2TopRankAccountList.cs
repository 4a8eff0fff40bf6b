/*
 * Carries a PK type and a list of RankAccountData entries, marshalling the type and then the whole
 * list, and printing both. The list is created once in the constructor and kept for the object's
 * lifetime. Clear empties it, and UnMarshal is handed the list object itself rather than a ref, so
 * UnMarshal works on whatever list the field holds. Unlike most of the other replies here, it does
 * not override IsCanCache.
 */
using GameCore;
using System.Collections.Generic;
using OBBENOR;

public class PtcB2CAck_GetPK2V2TopRankAccountList : CProtocol
{

    public const uint PROTOCOL_TYPE = 1180;

    public EPKType m_ePKType;

    /// <summary>
    /// Entries come from the stream on UnMarshal; this class does not sort, filter or limit them.
    /// </summary>
    public System.Collections.Generic.List<RankAccountData> m_oVecRankAccountData;






    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {


        // Only the cast to CCore happens; the received list is left untouched.
        CCore core = (CCore)pNetworkCallBack;

    }

    public PtcB2CAck_GetPK2V2TopRankAccountList()
        : base(PROTOCOL_TYPE)
    {
        m_ePKType = EPKType.PK1V1;

        m_oVecRankAccountData = new System.Collections.Generic.List<RankAccountData>();
    }

    public override string GetName()
    {
        return "PtcB2CAck_GetPK2V2TopRankAccountList";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_ePKType = EPKType.PK1V1;

        m_oVecRankAccountData.Clear();
    }

    public override CData CreateData()
    {
        return new PtcB2CAck_GetPK2V2TopRankAccountList();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_ePKType);

        o.Marshal(m_oVecRankAccountData);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_ePKType);

        o.UnMarshal(m_oVecRankAccountData);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal(@"PtcB2CAck_GetPK2V2TopRankAccountList{");
        o.Marshal(@"m_ePKType = ");
        o.Marshal(this.m_ePKType.ToString());
        o.Marshal(@", m_oVecRankAccountData = ");
        o.Marshal(this.m_oVecRankAccountData);

        o.Marshal(@"}");
        return sb;
    }

}
