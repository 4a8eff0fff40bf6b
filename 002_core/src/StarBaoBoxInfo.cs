/*
 * Combines a nested BattleDropInfo with an EStarBaoBoxState that starts and resets to
 * ESBBS_CAN_NOT_OPEN. The nested object is created once in the constructor and kept: Clear and
 * UnMarshal work on it in place, and Marshal writes it before the state.
 */
using OBBENOR;
public class StarBaoBoxInfo : CData
{

		public BattleDropInfo m_oBattleDropInfo;
		public EStarBaoBoxState m_eStarBaoBoxState;

	public StarBaoBoxInfo()
	{

		   m_oBattleDropInfo = new BattleDropInfo();
		   m_eStarBaoBoxState = EStarBaoBoxState.ESBBS_CAN_NOT_OPEN;
	}

	public override void Clear()
	{
		        m_oBattleDropInfo.Clear();
		        m_eStarBaoBoxState = EStarBaoBoxState.ESBBS_CAN_NOT_OPEN;

	}

	public override CData CreateData()
	{
		   return new StarBaoBoxInfo();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData o = CreateData();
		os.Marshal(this);
		os.UnMarshal(o);
		return o;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.Marshal(m_oBattleDropInfo);
		oct.Marshal(m_eStarBaoBoxState);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(m_oBattleDropInfo);
		oct.UnMarshal(ref m_eStarBaoBoxState);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder os = (CStringBuilder)sb;
		os.Marshal("StarBaoBoxInfo{");
			os.Marshal("m_oBattleDropInfo = ");
			// The nested object goes through the string builder's own Marshal overload, while the
			// enum is written by its ToString name.
			os.Marshal(m_oBattleDropInfo);
			os.Marshal(", m_eStarBaoBoxState = ");
			os.Marshal(m_eStarBaoBoxState.ToString());
		os.Marshal("}");
		return sb;
	}
}
