/*
 * Holds two lists of EliteMatchPlayerInfo, red team then blue team, and passes each whole list to
 * COctetsStream in that order. Clone fills a new CreateData instance by writing this object to a
 * fresh stream and reading it back.
 */
using OBBENOR;
using System.Collections.Generic;

public class EliteMatchPlayersRes : CData
{
	public	List<EliteMatchPlayerInfo>		m_oRedTeamPlayers;
	public	List<EliteMatchPlayerInfo>		m_oBlueTeamPlayers;

	public EliteMatchPlayersRes()
	{
		m_oRedTeamPlayers = new List<EliteMatchPlayerInfo>();
		m_oBlueTeamPlayers = new List<EliteMatchPlayerInfo>();
	}

	public override void Clear()
	{
		// Empties the existing lists rather than replacing them, so the instance keeps its list
		// objects.
		m_oRedTeamPlayers.Clear();
		m_oBlueTeamPlayers.Clear();
	}

	public override CData CreateData()
	{
		return new EliteMatchPlayersRes();
	}

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// Both lists share one element type, so the red-before-blue order must match UnMarshal
		// exactly, or each team would be read into the other's list.
		oct.Marshal(m_oRedTeamPlayers);
		oct.Marshal(m_oBlueTeamPlayers);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(m_oRedTeamPlayers);
		oct.UnMarshal(m_oBlueTeamPlayers);
		return os;
	}

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        sb.Marshal("EliteMatchPlayersRes{");
        sb.Marshal("m_oRedTeamPlayers = ");
        os.Marshal(m_oRedTeamPlayers);
        sb.Marshal(", m_oBlueTeamPlayers = ");
        os.Marshal(m_oBlueTeamPlayers);
        sb.Marshal("}");
        return sb;
    }

}
