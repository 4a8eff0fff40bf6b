/*
 * Groups a queue config ID, a collection-type enum, two flags and a key-sorted map from 64-bit
 * keys to AccountTeamSetting, and serializes them through COctetsStream. Marshal and UnMarshal
 * walk the five fields in one order. The four scalar reads use ref, while the map is filled in
 * place. Clone copies by that round trip into a new instance, and Clear resets the scalars and
 * empties the map.
 */
using System.Collections.Generic;

public class TeamSetting : OBBENOR.CData
{
	//队列配置ID
	public ushort m_wQueueCfgID;
	//采集类型
	public ECollectionType m_eCollectionType;
	//是否公开
	public bool m_bIsPublic;
	//是否在匹配
	public bool m_bIsMatching;
	//成员战斗设置
	public SortedDictionary<ulong, AccountTeamSetting> m_oMapAccountTeamSetting;

	public TeamSetting()
	{
		m_wQueueCfgID = 0;
		// COLLECTION_DEFEND_KAIFENG is the default in both the constructor and Clear. Keep the two
		// in step so that new and cleared settings match.
		m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
		m_bIsPublic = false;
		m_bIsMatching = false;
		m_oMapAccountTeamSetting = new SortedDictionary<ulong, AccountTeamSetting>();
	}

	public override void Clear()
	{
		m_wQueueCfgID = 0;
		m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
		m_bIsPublic = false;
		m_bIsMatching = false;
		m_oMapAccountTeamSetting.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
		return new TeamSetting();
	}

	public override OBBENOR.CData Clone()
	{
        COctetsStream stream = new COctetsStream();
        stream.Marshal(this);
		OBBENOR.CData Result = CreateData();
        stream.UnMarshal(Result);
		return Result;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
        COctetsStream streamOS = (COctetsStream)os;
        streamOS.Marshal(m_wQueueCfgID);
        streamOS.Marshal(m_eCollectionType);
        streamOS.Marshal(m_bIsPublic);
        streamOS.Marshal(m_bIsMatching);
        streamOS.Marshal(m_oMapAccountTeamSetting);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
        COctetsStream streamOS = (COctetsStream)os;
        streamOS.UnMarshal(ref m_wQueueCfgID);
        streamOS.UnMarshal(ref m_eCollectionType);
        streamOS.UnMarshal(ref m_bIsPublic);
        streamOS.UnMarshal(ref m_bIsMatching);
        // The map is not passed by ref, so the field keeps its original dictionary and only its
        // contents come from the stream.
        streamOS.UnMarshal(m_oMapAccountTeamSetting);
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
        CStringBuilder sbx = (CStringBuilder)sb;
        sbx.Marshal("TeamSetting{");
        sbx.Marshal("m_wQueueCfgID = ");
        sbx.Marshal(m_wQueueCfgID);
        sbx.Marshal(", m_eCollectionType = ");
        sbx.Marshal(m_eCollectionType.ToString());
        sbx.Marshal(", m_bIsPublic = ");
        sbx.Marshal(m_bIsPublic);
        sbx.Marshal(", m_bIsMatching = ");
        sbx.Marshal(m_bIsMatching);
        sbx.Marshal(", m_oMapAccountTeamSetting = ");
        sbx.Marshal(m_oMapAccountTeamSetting);
        sbx.Marshal("}");
		return sb;
	}
};
