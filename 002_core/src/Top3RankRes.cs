/*
 * Holds two lists of ChargeRankData and serializes them one after the other, the first list and
 * then the second. Clone round-trips both through a scratch COctetsStream into a fresh instance.
 * Clear empties them but keeps the same list objects.
 */
using System.Collections.Generic;
using OBBENOR;

public class Top3RankRes : CData
{
    public List<ChargeRankData> m_oChargeList;		// 充值
    public List<ChargeRankData> m_oCostList;		// 消费

    public Top3RankRes()
    {
        m_oChargeList = new List<ChargeRankData>();
        m_oCostList = new List<ChargeRankData>();
    }

    /// <summary>
    /// Empties the lists instead of replacing them, so any code holding a reference to either list
    /// sees it emptied.
    /// </summary>
    public override void Clear()
    {
        m_oChargeList.Clear();
        m_oCostList.Clear();
    }

    public override CData CreateData()
    {
        return new Top3RankRes();
    }

    public override CData Clone()
    {
        CData oKey = CreateData();
        COctetsStream oTmpData = new COctetsStream();
        oTmpData.Marshal(this);
        oTmpData.UnMarshal(oKey);
        return oKey;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_oChargeList);
        o.Marshal(m_oCostList);

        return os;
    }
    /// <summary>
    /// Reads into the lists this object already owns, in the same order that Marshal wrote them.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(m_oChargeList);
        o.UnMarshal(m_oCostList);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("Top3RankRes{");
        o.Marshal("m_oChargeList = ");
        o.Marshal(m_oChargeList);
        o.Marshal(", m_oCostList = ");
        o.Marshal(m_oCostList);
        o.Marshal("}");
        return sb;
    }
}
