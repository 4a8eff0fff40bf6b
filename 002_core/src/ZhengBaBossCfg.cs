/*
 * Holds a boss ID and its life coefficient and serializes both to a COctetsStream in a fixed
 * order, ID first. Clone copies through that same round trip, and Clear restores the constructor's
 * zeros.
 */
using OBBENOR;
public class ZhengBaBossCfg : CData
{
	public ushort m_wBossID;	// bossID
	public ushort m_wLifeCoef;	// 血量上升系数

	public ZhengBaBossCfg()
	{
		m_wBossID = 0;
		m_wLifeCoef = 0;
	}

	override public void Clear()
	{
		m_wBossID = 0;
		m_wLifeCoef = 0;
	}

	override public CData CreateData()
	{
	return new ZhengBaBossCfg();
	}

	override public CData Clone()
	{
		COctetsStream os = new COctetsStream();
		os.Marshal(this);
		CData os2  = (ZhengBaBossCfg)CreateData();
		os.UnMarshal(os2);
		return os2;
	}


	override public IOctetsStream Marshal( IOctetsStream os )
  	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_wBossID);
		_os_.Marshal(m_wLifeCoef);
		return os;

 	}

  	/// <summary>
  	/// Reads in the order Marshal writes; swapping these two lines would put each ushort into the
  	/// other's field.
  	/// </summary>
  	override public IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_wBossID);
		_os_.UnMarshal(ref m_wLifeCoef);
		return os;

 	}

	override public IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
		_sb_.Marshal("ZhengBaBossCfg{");
		_sb_.Marshal("m_wBossID = ");
		_sb_.Marshal(m_wBossID);
		_sb_.Marshal(", m_wLifeCoef = ");
		_sb_.Marshal(m_wLifeCoef);
		_sb_.Marshal("}");

		return sb;
	}
}
