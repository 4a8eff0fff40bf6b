/*
 * Stores one round as a winner value and a list of game results, serialized through a
 * COctetsStream with the winner first and the list second.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class EliteMatchRoundResult : CData
{
    public UInt16 m_wWinner;
    public List<EliteMatchGameResult> m_oGameResults;

    public EliteMatchRoundResult()
    {
        m_wWinner = 0;
        m_oGameResults = new List<EliteMatchGameResult>();
    }

    /// <summary>
    /// Empties the existing list rather than allocating a new one, leaving the instance ready to be
    /// refilled by UnMarshal.
    /// </summary>
    public override void Clear()
    {
        m_wWinner = 0;
        m_oGameResults.Clear();
    }

    public override CData CreateData()
    {
        return new EliteMatchRoundResult();
    }

    public override CData Clone()
    {
        COctetsStream tmp_os = new COctetsStream();
        CData tmp_data = CreateData();
        tmp_os.Marshal(this);
        tmp_os.UnMarshal(tmp_data);
        return tmp_data;
    }

    /// <summary>
    /// Only a COctetsStream is accepted, because of the cast. The winner comes before the list, and
    /// UnMarshal must read them in that order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.Marshal(m_wWinner);
        tmp_os.Marshal(m_oGameResults);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.UnMarshal(ref m_wWinner);
        tmp_os.UnMarshal(m_oGameResults);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tmp_sb = (CStringBuilder)sb;
        tmp_sb.Marshal("EliteMatchRoundResult{");
        tmp_sb.Marshal("m_wWinner = ");
        tmp_sb.Marshal(m_wWinner);
        tmp_sb.Marshal(", m_oGameResults = ");
        tmp_sb.Marshal(m_oGameResults);
        tmp_sb.Marshal("}");
        return sb;
    }
}
