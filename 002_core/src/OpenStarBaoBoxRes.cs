using OBBENOR;

/// <summary>
/// Result of opening a star chest: a return code plus the drop info. Success is the default code,
/// so a record that was only reset reports success.
/// </summary>
public class OpenStarBaoBoxRes : CData
{
    /* members*/	public ECliRetCode	m_eResult;
    /* members*/	public BattleDropInfo	m_oBattleDropInfo;
    /* ctor    */	public OpenStarBaoBoxRes()
    /* ctor    */	{
	        m_eResult = ECliRetCode.ECRC_SUCCESS;
	        // The drop info object is created once. Clear and UnMarshal reuse it and never replace
	        // it.
	        m_oBattleDropInfo = new BattleDropInfo();
    /* ctor    */	}
    /* Clear   */	public override void Clear()
    /* Clear   */	{
	        m_eResult = ECliRetCode.ECRC_SUCCESS;
	        m_oBattleDropInfo.Clear();
    /* Clear   */	}
    /* Creat   */	public override CData CreateData()
    /* Creat   */	{
    /* Creat   */		return new OpenStarBaoBoxRes();
    /* Creat   */	}
    /* Clone   */	public override CData Clone()
    /* Clone   */	{
    /* Clone   */		COctetsStream os = new COctetsStream();
    /* Clone   */		CData data = CreateData();
    /* Clone   */		os.Marshal(this);
    /* Clone   */		os.UnMarshal(data);
    /* Clone   */		return data;	
    /* Clone   */	}
    /* Marshal */	public override IOctetsStream Marshal(IOctetsStream os)
    /* Marshal */	{
    /* Marshal */		COctetsStream stream = (COctetsStream)os;
	        stream.Marshal(m_eResult);
	        // The nested object is written with its own Marshal, inline after the result code.
	        stream.Marshal(m_oBattleDropInfo);
    /* Marshal */		return os;
    /* Marshal */	}
    /* UnMarsha */	public override IOctetsStream UnMarshal(IOctetsStream os)
    /* UnMarsha */	{
    /* UnMarsha */		COctetsStream stream = (COctetsStream)os;
	        stream.UnMarshal(ref m_eResult);
	        // Reads into the existing drop info object with no ref, which relies on the
	        // constructor having created it.
	        stream.UnMarshal(m_oBattleDropInfo);
    /* UnMarsha */		return os;
    /* UnMarsha */	}
    /* MarShalSt */	public override IStringBuilder MarshalString(IStringBuilder sb)
    /* MarShalSt */	{
    /* MarShalSt */		CStringBuilder stream = (CStringBuilder)sb;
    /* MarShalSt */		stream.Marshal("OpenStarBaoBoxRes{");
    /* MarShalSt */		stream.Marshal("m_eResult = ");
    /* MarShalSt */		stream.Marshal(m_eResult.ToString());
    /* MarShalSt */		stream.Marshal(", m_oBattleDropInfo = ");
    /* MarShalSt */		stream.Marshal(m_oBattleDropInfo);
    /* MarShalSt */		stream.Marshal("}");
    /* MarShalSt */		return sb;
    /* MarShalSt */	}
};
