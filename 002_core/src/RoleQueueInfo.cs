/*
 * Holds one queue application entry made of four scalar fields, serialized in declaration order
 * with UnMarshal reading them back in the same order. Clone copies an entry by that round trip,
 * and Clear restores the constructor's zero and false defaults.
 */
using OBBENOR;
using System;
public class RoleQueueInfo : CData
{
	public UInt32 m_dwQueueID;
	public UInt64 m_qwApplyRoleID;
	public UInt32 m_dwApplyTime;
	public Boolean m_bIsLocal;

	public RoleQueueInfo()
	{
		m_dwQueueID = 0;
		m_qwApplyRoleID = 0;
		m_dwApplyTime = 0;
		m_bIsLocal = false;
	}

	public override void Clear()
	{
		m_dwQueueID = 0;
		m_qwApplyRoleID = 0;
		m_dwApplyTime = 0;
		m_bIsLocal = false;
	}

	public override CData CreateData()
	{
		return new RoleQueueInfo();
	}

	public override CData Clone()
	{
		var os = new COctetsStream();
		os.Marshal(this);
		CData d = CreateData();
		os.UnMarshal(d);
		return d;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;

		// These four writes define the layout. UnMarshal must keep the same order so that Clone
		// and the wire format agree.
		_os_.Marshal(m_dwQueueID);
		_os_.Marshal(m_qwApplyRoleID);
		_os_.Marshal(m_dwApplyTime);
		_os_.Marshal(m_bIsLocal);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;

		_os_.UnMarshal(ref m_dwQueueID);
		_os_.UnMarshal(ref m_qwApplyRoleID);
		_os_.UnMarshal(ref m_dwApplyTime);
		_os_.UnMarshal(ref m_bIsLocal);

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;

		// Labels and values alternate, with ", " before every label after the first and a closing
		// brace at the end, the same shape as the other data types' text form.
		_sb_.Marshal("RoleQueueInfo{");
		_sb_.Marshal("m_dwQueueID = ");
		_sb_.Marshal(m_dwQueueID);
		_sb_.Marshal(", m_qwApplyRoleID = ");
		_sb_.Marshal(m_qwApplyRoleID);
		_sb_.Marshal(", m_dwApplyTime = ");
		_sb_.Marshal(m_dwApplyTime);
		_sb_.Marshal(", m_bIsLocal = ");
		_sb_.Marshal(m_bIsLocal);
		_sb_.Marshal("}");

		return sb;
	}
}
