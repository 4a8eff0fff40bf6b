/*
 * Carries an account ID, a game index and a list of hero IDs as one payload, and can write itself
 * to a byte stream, read itself back, copy itself and print itself as text. Marshal and UnMarshal
 * must handle the fields in the same order (ID, index, list), because Clone feeds one straight
 * into the other.
 */
using System.Collections.Generic;
using OBBENOR;

public class AddEliteMatchPlayerArg : CData
{
	//  Arg
	public ulong m_qwAccountID;
	public byte m_btGameIndex;
	public List<uint> m_oHeros;

	public AddEliteMatchPlayerArg()
	{
		m_qwAccountID = 0;
		m_btGameIndex = 0;
		// The list is created here so Clear, Marshal and UnMarshal can use it without a null
		// check.
		m_oHeros = new List<uint>();
	}

	public override void Clear()
	{
		m_qwAccountID = 0;
		m_btGameIndex = 0;
		// Empties the existing list instead of replacing it, so the instance keeps the same list
		// object.
		m_oHeros.Clear();
	}

	public override CData CreateData()
	{
		return new AddEliteMatchPlayerArg();
	}

	public override CData Clone()
	{
		// Copies by writing this object into a fresh stream and reading those bytes back into a
		// new instance from CreateData.
		COctetsStream t_OS = new COctetsStream();
		CData t_Data = CreateData();
		t_OS.Marshal(this);
		t_OS.UnMarshal(t_Data);
		return t_Data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream t_OS = (COctetsStream)os;
		t_OS.Marshal(m_qwAccountID);
		t_OS.Marshal(m_btGameIndex);
		t_OS.Marshal(m_oHeros);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream t_OS = (COctetsStream)os;
		t_OS.UnMarshal(ref m_qwAccountID);
		t_OS.UnMarshal(ref m_btGameIndex);
		t_OS.UnMarshal(m_oHeros);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder t_SB = (CStringBuilder)sb;
		t_SB.Marshal("AddEliteMatchPlayerArg{");
		t_SB.Marshal("m_qwAccountID = ");
		t_SB.Marshal(m_qwAccountID);
		t_SB.Marshal(", m_btGameIndex = ");
		// The cast to int selects the int overload for the byte field.
		t_SB.Marshal((int)m_btGameIndex);
		t_SB.Marshal(", m_oHeros = ");
		t_SB.Marshal(m_oHeros);
		t_SB.Marshal("}");
		return sb;
	}
}
