/*
 * Holds the outcome of one elite match: a red and a blue zone, a winner value, an attention
 * counter, a list of 64-bit attention player IDs, the per-round results and a time value. Marshal
 * and UnMarshal move all nine fields through a COctetsStream in one fixed order. Clone builds its
 * copy by running both over a scratch stream. Clear returns every field to the constructor's
 * defaults.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class EliteMatchResult : CData
{
    public EEliteMatchType m_eType;
    public bool m_bIsPlaying;
    public UInt16 m_wRedZoneID;
    public UInt16 m_wBlueZoneID;
    public UInt16 m_wWinner;
    public UInt32 m_dwAttention;
    /// <summary>
    /// UnMarshal is passed this list without ref and fills the existing instance in place, so the
    /// list created by the constructor must stay assigned.
    /// </summary>
    public List<UInt64> m_oAttentionPlayers;
    public List<EliteMatchRoundResult> m_oRoundResults;
    public UInt32 m_dwMatchDateTime;

    public EliteMatchResult()
    {
        m_eType = EEliteMatchType.Group1;
        m_bIsPlaying = false;
        m_wRedZoneID = 0;
        m_wBlueZoneID = 0;
        m_wWinner = 0;
        m_dwAttention = 0;
        m_oAttentionPlayers = new List<UInt64>();
        m_oRoundResults = new List<EliteMatchRoundResult>();
        m_dwMatchDateTime = 0;
    }

    /// <summary>
    /// Empties the two lists rather than replacing them, so any code holding a reference to them
    /// sees them empty afterwards.
    /// </summary>
    public override void Clear()
    {
        m_eType = EEliteMatchType.Group1;
        m_bIsPlaying = false;
        m_wRedZoneID = 0;
        m_wBlueZoneID = 0;
        m_wWinner = 0;
        m_dwAttention = 0;
        m_oAttentionPlayers.Clear();
        m_oRoundResults.Clear();
        m_dwMatchDateTime = 0;
    }

    public override CData CreateData()
    {
        return new EliteMatchResult();
    }

    /// <summary>
    /// Writes this object to a new stream and reads it back into a fresh instance from CreateData,
    /// so the copy carries exactly the fields Marshal writes and owns its own lists.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream tmp_os = new COctetsStream();
        CData tmp_data = CreateData();
        tmp_os.Marshal(this);
        tmp_os.UnMarshal(tmp_data);
        return tmp_data;
    }

    /// <summary>
    /// This order is the wire layout, and UnMarshal reads the same nine fields in the same order;
    /// changing one side alone shifts every later field. Because of the cast, any IOctetsStream
    /// that is not a COctetsStream throws InvalidCastException.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.Marshal(m_eType);
        tmp_os.Marshal(m_bIsPlaying);
        tmp_os.Marshal(m_wRedZoneID);
        tmp_os.Marshal(m_wBlueZoneID);
        tmp_os.Marshal(m_wWinner);
        tmp_os.Marshal(m_dwAttention);
        tmp_os.Marshal(m_oAttentionPlayers);
        tmp_os.Marshal(m_oRoundResults);
        tmp_os.Marshal(m_dwMatchDateTime);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.UnMarshal(ref m_eType);
        tmp_os.UnMarshal(ref m_bIsPlaying);
        tmp_os.UnMarshal(ref m_wRedZoneID);
        tmp_os.UnMarshal(ref m_wBlueZoneID);
        tmp_os.UnMarshal(ref m_wWinner);
        tmp_os.UnMarshal(ref m_dwAttention);
        tmp_os.UnMarshal(m_oAttentionPlayers);
        tmp_os.UnMarshal(m_oRoundResults);
        tmp_os.UnMarshal(ref m_dwMatchDateTime);
        return os;
    }

    /// <summary>
    /// The enum is written by name through ToString, giving text such as EliteMatchResult{m_eType =
    /// Group1, m_bIsPlaying = False, ...}.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tmp_sb = (CStringBuilder)sb;
        tmp_sb.Marshal("EliteMatchResult{");
        tmp_sb.Marshal("m_eType = ");
        tmp_sb.Marshal(m_eType.ToString());
        tmp_sb.Marshal(", m_bIsPlaying = ");
        tmp_sb.Marshal(m_bIsPlaying);
        tmp_sb.Marshal(", m_wRedZoneID = ");
        tmp_sb.Marshal(m_wRedZoneID);
        tmp_sb.Marshal(", m_wBlueZoneID = ");
        tmp_sb.Marshal(m_wBlueZoneID);
        tmp_sb.Marshal(", m_wWinner = ");
        tmp_sb.Marshal(m_wWinner);
        tmp_sb.Marshal(", m_dwAttention = ");
        tmp_sb.Marshal(m_dwAttention);
        tmp_sb.Marshal(", m_oAttentionPlayers = ");
        tmp_sb.Marshal(m_oAttentionPlayers);
        tmp_sb.Marshal(", m_oRoundResults = ");
        tmp_sb.Marshal(m_oRoundResults);
        tmp_sb.Marshal(", m_dwMatchDateTime = ");
        tmp_sb.Marshal(m_dwMatchDateTime);
        tmp_sb.Marshal("}");
        return sb;
    }
}
