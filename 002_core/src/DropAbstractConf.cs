/*
 * Wraps a single list of DropItemConf entries, so its serialized form is that list and nothing
 * else. Clone round-trips the list through a new COctetsStream into a fresh instance, and that
 * instance's own list receives the entries.
 */
using System.Collections.Generic;

using OBBENOR;

public class DropAbstractConf : CData
{
	//
	// constructor and public interface
	//
	public DropAbstractConf()
	{
		// The list is created here and never replaced. Clear empties it in place and UnMarshal
		// fills the same object, so setting it to null would make both calls fail.
		m_oVecDropsItem = new List<DropItemConf>();
	}

	// clear
	public override void Clear()
	{
		m_oVecDropsItem.Clear();
	}

	// create new data
	public override CData CreateData() { return new DropAbstractConf(); }

	// clone
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		os.Marshal(this);

		CData data = CreateData();
		os.UnMarshal(data);
		return data;
	}
	// marshal
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream real_os = (COctetsStream)os;

		real_os.Marshal(m_oVecDropsItem);
		return os;
	}      
	// unmarshal
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream real_os = (COctetsStream)os;
		real_os.UnMarshal(m_oVecDropsItem);
		return os;
	}
	// marshal string
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder real_sb = (CStringBuilder)sb;
		real_sb.Marshal("DropAbstractConf{");

		real_sb.Marshal("m_oVecDropsItem = ");
		real_sb.Marshal(m_oVecDropsItem);

		real_sb.Marshal("}");
		return sb;
	}


	//
	//  field
	//
	public List<DropItemConf> m_oVecDropsItem;		// "掉落模型"
}
