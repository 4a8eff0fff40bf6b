/*
 * Bundles an experience total, a list of DianJinInfo entries, a count and a time, and writes and
 * reads them in that order through the shared stream. Clone copies the object by the same
 * write-then-read round trip as the sibling types.
 */
using System.Collections.Generic;
using OBBENOR;

public class AccountDianJinInfo : CData
{
	public uint m_dwDianJinExp;
	public List<DianJinInfo> m_oVecDianJinInfo;
	public uint m_dwDianJinCount;
	public uint m_dwLastDianJinTime;

	public AccountDianJinInfo()
	{
		m_dwDianJinExp = 0;
		m_oVecDianJinInfo = new List<DianJinInfo>();
		m_dwDianJinCount = 0;
		m_dwLastDianJinTime = 0;
	}

	public override void Clear()
	{
		m_dwDianJinExp = 0;
		// The list is emptied in place rather than replaced, so any other holder of this list
		// reference sees it cleared too.
		m_oVecDianJinInfo.Clear();
		m_dwDianJinCount = 0;
		m_dwLastDianJinTime = 0;
	}

	public override CData CreateData()
	{
		AccountDianJinInfo ret = new AccountDianJinInfo();
		return ret;
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		os.Marshal(this);

		CData ret = this.CreateData();
		os.UnMarshal(ret);

		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream objStream = (COctetsStream)os;
		objStream.Marshal(this.m_dwDianJinExp);
		objStream.Marshal(this.m_oVecDianJinInfo);
		objStream.Marshal(this.m_dwDianJinCount);
		objStream.Marshal(this.m_dwLastDianJinTime);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream objStream = (COctetsStream)os;
		objStream.UnMarshal(ref this.m_dwDianJinExp);
		// The list is passed without ref, so entries are read into the existing instance, which
		// must not be null; the constructor allocates it and Clear only empties it.
		objStream.UnMarshal(this.m_oVecDianJinInfo);
		objStream.UnMarshal(ref this.m_dwDianJinCount);
		objStream.UnMarshal(ref this.m_dwLastDianJinTime);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder objSb = (CStringBuilder)sb;
		objSb.Marshal("AccountDianJinInfo{");
		objSb.Marshal("m_dwDianJinExp = ");
		objSb.Marshal(this.m_dwDianJinExp);
		objSb.Marshal(", m_oVecDianJinInfo = ");
		objSb.Marshal(this.m_oVecDianJinInfo);
		objSb.Marshal(", m_dwDianJinCount = ");
		objSb.Marshal(this.m_dwDianJinCount);
		objSb.Marshal(", m_dwLastDianJinTime = ");
		objSb.Marshal(this.m_dwLastDianJinTime);
		objSb.Marshal("}");
		return sb;
	}

}
