/*
 * Holds a status snapshot of an elite match: the current game round, a break flag, a seconds-left
 * counter and a list of game results. The four fields go through a COctetsStream in that order,
 * and Clone copies by writing and rereading them.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class EliteMatchStatusRes : CData
{
    /// <summary>
    /// A byte, so the round number ranges from 0 to 255.
    /// </summary>
    public byte m_btCurrentGameRound;
    public bool m_bIsGameBreak;
    public UInt32 m_dwSecondsLeft;
    public List<EliteMatchGameResult> m_oGameResults;

    public EliteMatchStatusRes()
    {
        m_btCurrentGameRound = 0;
        m_bIsGameBreak = false;
        m_dwSecondsLeft = 0;
        m_oGameResults = new List<EliteMatchGameResult>();
    }

    public override void Clear()
    {
        m_btCurrentGameRound = 0;
        m_bIsGameBreak = false;
        m_dwSecondsLeft = 0;
        m_oGameResults.Clear();
    }

    public override CData CreateData()
    {
        return new EliteMatchStatusRes();
    }

    /// <summary>
    /// The copy is made by marshaling into a fresh stream and unmarshaling into a new instance, so
    /// the copy's result list is a separate List object.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream tmp_os = new COctetsStream();
        CData tmp_data = CreateData();
        tmp_os.Marshal(this);
        tmp_os.UnMarshal(tmp_data);
        return tmp_data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.Marshal(m_btCurrentGameRound);
        tmp_os.Marshal(m_bIsGameBreak);
        tmp_os.Marshal(m_dwSecondsLeft);
        tmp_os.Marshal(m_oGameResults);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.UnMarshal(ref m_btCurrentGameRound);
        tmp_os.UnMarshal(ref m_bIsGameBreak);
        tmp_os.UnMarshal(ref m_dwSecondsLeft);
        tmp_os.UnMarshal(m_oGameResults);
        return os;
    }

    /// <summary>
    /// The byte round is cast to int so the builder's int overload formats it, giving text such as
    /// m_btCurrentGameRound = 2.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tmp_sb = (CStringBuilder)sb;
        tmp_sb.Marshal("EliteMatchStatusRes{");
        tmp_sb.Marshal("m_btCurrentGameRound = ");
        tmp_sb.Marshal((int)m_btCurrentGameRound);
        tmp_sb.Marshal(", m_bIsGameBreak = ");
        tmp_sb.Marshal(m_bIsGameBreak);
        tmp_sb.Marshal(", m_dwSecondsLeft = ");
        tmp_sb.Marshal(m_dwSecondsLeft);
        tmp_sb.Marshal(", m_oGameResults = ");
        tmp_sb.Marshal(m_oGameResults);
        tmp_sb.Marshal("}");
        return sb;
    }
}
