/*
 * Holds three lists of 64-bit account IDs (friends, pending requests, blocked) and converts them
 * to and from a COctetsStream. Marshal and UnMarshal handle the lists in one fixed order, and that
 * order is the whole stored layout. Clone reuses the pair as its copy path. MarshalString renders
 * the same three lists as readable text.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class AccountFriendDBData : CData
{
    public List<UInt64> m_oList;       //  好友列表 
    public List<UInt64> m_oApplierList;  //  好友请求列表 
    public List<UInt64> m_oBlackList;         //  黑名单列表 

    public AccountFriendDBData()
    {
        m_oList = new List<UInt64>();
        m_oApplierList = new List<UInt64>();
        m_oBlackList = new List<UInt64>();
    }

    /// <summary>
    /// Empties the existing lists rather than replacing them, so any outside reference to one of
    /// them stays valid and now sees it empty.
    /// </summary>
    public override void Clear()
    {
        m_oList.Clear();
        m_oApplierList.Clear();
        m_oBlackList.Clear();
    }

    public override CData CreateData()
    {
        return new AccountFriendDBData();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData d = CreateData();

        o.Marshal(this);
        o.UnMarshal(d);

        return d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_oList);

        o.Marshal(m_oApplierList);

        o.Marshal(m_oBlackList);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(m_oList);

        o.UnMarshal(m_oApplierList);

        o.UnMarshal(m_oBlackList);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;

        o.Marshal("AccountFriendDBData{");

        o.Marshal("m_oList = ");

        o.Marshal(m_oList);

        o.Marshal(", m_oApplierList = ");

        o.Marshal(m_oApplierList);

        o.Marshal(", m_oBlackList = ");

        o.Marshal(m_oBlackList);
        
        o.Marshal("}");

        return sb;
    }
}
