/*
 * Wraps one list of TianTiRankAccountData records and moves it through a COctetsStream as a single
 * list value. Clone copies an instance by writing it to a fresh stream and reading it into a new
 * instance, whose constructor has already created the list.
 */
using System.Collections.Generic;
using OBBENOR;

public class TianTiTopAccountRes : CData
{
    public List<TianTiRankAccountData> m_oVecTianTiRankAccountData;


    public TianTiTopAccountRes()
    {
        // Created here so that Clear and UnMarshal can use the list without a null check.
        m_oVecTianTiRankAccountData = new List<TianTiRankAccountData>();
    }


    public override void Clear()
    {
        // Empties the list in place, keeping the same List object, so other holders of it see it
        // emptied.
        m_oVecTianTiRankAccountData.Clear();
    }


    public override CData CreateData()
    {
        return new TianTiTopAccountRes();
    }


    public override CData Clone()
    {
        COctetsStream oc = new COctetsStream();
        CData other = CreateData();
        oc.Marshal(this);
        oc.UnMarshal(other);
        return other;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oc = (COctetsStream)os;
        oc.Marshal(m_oVecTianTiRankAccountData);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oc = (COctetsStream)os;
        // Passed without ref, so the call works on the list object already in the field rather
        // than replacing it.
        oc.UnMarshal(m_oVecTianTiRankAccountData);
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("TianTiTopAccountRes{");
        osb.Marshal("m_oVecTianTiRankAccountData = ");
        osb.Marshal(m_oVecTianTiRankAccountData);
        osb.Marshal("}");
        return sb;
    }
}
