/*
 * Carries one head image ID as a message argument. Clone copies it by marshalling this object into
 * a fresh stream and unmarshalling into a new instance from CreateData. Any field added later must
 * also go into Marshal and UnMarshal, or clones will lose it.
 */
using System;
using OBBENOR;
public class SetHeadImageIDArg : CData
{

		public UInt32 m_dwHeadImageID;

	public SetHeadImageIDArg()
	{

		   m_dwHeadImageID = 0;
	}

	public override void Clear()
	{
		        m_dwHeadImageID = 0;

	}

	public override CData CreateData()
	{
		   return new SetHeadImageIDArg();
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
		oct.Marshal(m_dwHeadImageID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_dwHeadImageID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder os = (CStringBuilder)sb;
		os.Marshal("SetHeadImageIDArg{");
			os.Marshal("m_dwHeadImageID = ");
			os.Marshal(m_dwHeadImageID);
		os.Marshal("}");
		return sb;
	}
}
