/*
 * Reply with a result code and a list of FriendDamage entries, marshalled as the code followed by
 * the list.
 */
using System.Collections.Generic;
using OBBENOR;

public class GetSummonBossDamageRes : CData
{
	public ECliRetCode m_eResult;

	public List<FriendDamage> m_oFriendDamage;

	public GetSummonBossDamageRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		// The list is created once here. Clear empties it in place instead of replacing it, so any
		// code holding a reference sees it emptied.
		m_oFriendDamage = new List<FriendDamage>();
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_oFriendDamage.Clear();
	}

	public override CData CreateData()
	{
		return new GetSummonBossDamageRes();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_eResult);
		cOctetsStream.Marshal(m_oFriendDamage);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_eResult);
		// Passed without ref, so the method cannot swap the field for another list and works on
		// the existing object. In Clone, that object is the empty list of a new instance.
		cOctetsStream.UnMarshal(m_oFriendDamage);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("GetSummonBossDamageRes{");
		cStringBuilder.Marshal("m_eResult = ");
		cStringBuilder.Marshal(m_eResult.ToString());
		cStringBuilder.Marshal(", m_oFriendDamage = ");
		cStringBuilder.Marshal(m_oFriendDamage);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
