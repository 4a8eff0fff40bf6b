/*
 * Holds one string-to-string SortedDictionary and serializes it as a single value. Clone
 * round-trips it through a scratch COctetsStream into a new instance. Clear empties the same
 * dictionary rather than replacing it.
 */
using System.Collections.Generic;
using OBBENOR;

public class TutorialProgressInfo : CData
{
    /// <summary>
    /// No comparer is passed to the constructor, so entries enumerate in key order under the
    /// default string comparer. Keys must be non-null and unique.
    /// </summary>
    public SortedDictionary<string, string> m_oprogress;

    public TutorialProgressInfo()
    {
        m_oprogress = new SortedDictionary<string, string>();
    }

    public override void Clear()
    {
        m_oprogress.Clear();
    }

    public override CData CreateData()
    {
        return new TutorialProgressInfo();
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

        o.Marshal(m_oprogress);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(m_oprogress);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("TutorialProgressInfo{");
        o.Marshal("m_oprogress = ");
        o.Marshal(m_oprogress);
        o.Marshal("}");
        return sb;
    }
}
