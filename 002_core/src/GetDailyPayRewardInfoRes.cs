/*
 * Carries a reply about a daily payment reward: a result code, a season ID, today's and the
 * required payment amounts, a drop ID, a remaining time and a claimed flag. The constructor and
 * Clear set the same defaults (a success code, zeros and false), so a cleared object matches a new
 * one. Marshal and UnMarshal write and read the seven fields in one fixed order. Clone relies on
 * that order: it marshals into a fresh COctetsStream and reads the bytes back into an instance
 * from CreateData.
 */
using OBBENOR;
public class GetDailyPayRewardInfoRes : OBBENOR.CData{
	// @maco_property(begin)
	public ECliRetCode m_eResult;	// 方法执行结果
	public uint m_dwSeasonID;	// 赛季ID
	public uint m_dwPayCount;	// 今日充值金额数
	public uint m_dwNeedPayCount;	// 充值总金额数
	public uint m_dwDropID;	// 礼包掉落ID
	public uint m_dwRemainTime;	// 礼包剩余开启时间
	public bool m_bHasGotReward;	// 是否已经领取过
	// @maco_property(end)

	public GetDailyPayRewardInfoRes()
	    {
	// @maco_property_init(begin)
	m_eResult = ECliRetCode.ECRC_SUCCESS;
	m_dwSeasonID = 0;
	m_dwPayCount = 0;
	m_dwNeedPayCount = 0;
	m_dwDropID = 0;
	m_dwRemainTime = 0;
	m_bHasGotReward = false;
	// @maco_property_init(end)
	}

	public override void Clear()
	{
		// @maco_primitive_property_clear(begin)
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwSeasonID = 0;
		m_dwPayCount = 0;
		m_dwNeedPayCount = 0;
		m_dwDropID = 0;
		m_dwRemainTime = 0;
		m_bHasGotReward = false;
		// @maco_primitive_property_clear(end)
	}

	public override OBBENOR.CData CreateData() { return new GetDailyPayRewardInfoRes(); }
	public override OBBENOR.CData Clone()
	{
		// @maco_protocol_clone(begin)
		COctetsStream os = new COctetsStream();
		OBBENOR.CData new_data = CreateData();
		os.Marshal(this);
		os.UnMarshal(new_data);
		return new_data;
		// @maco_protocol_clone(end)
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		// The cast throws InvalidCastException for any IOctetsStream that is not a COctetsStream.
		COctetsStream s = (COctetsStream)os;
		// @maco_property_marshal(begin)
		s.Marshal(m_eResult);
		s.Marshal(m_dwSeasonID);
		s.Marshal(m_dwPayCount);
		s.Marshal(m_dwNeedPayCount);
		s.Marshal(m_dwDropID);
		s.Marshal(m_dwRemainTime);
		s.Marshal(m_bHasGotReward);
		// @maco_property_marshal(end)
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// @maco_property_unmarshal(begin)
		s.UnMarshal( ref m_eResult);
		s.UnMarshal( ref m_dwSeasonID);
		s.UnMarshal( ref m_dwPayCount);
		s.UnMarshal( ref m_dwNeedPayCount);
		s.UnMarshal( ref m_dwDropID);
		s.UnMarshal( ref m_dwRemainTime);
		s.UnMarshal( ref m_bHasGotReward);
		// @maco_property_unmarshal(end)
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		// @maco_property_marshalstring(begin)
		s.Marshal("GetDailyPayRewardInfoRes{");
		s.Marshal("m_eResult = ");
		s.Marshal(m_eResult.ToString());
		s.Marshal(", m_dwSeasonID = ");
		s.Marshal(m_dwSeasonID);
		s.Marshal(", m_dwPayCount = ");
		s.Marshal(m_dwPayCount);
		s.Marshal(", m_dwNeedPayCount = ");
		s.Marshal(m_dwNeedPayCount);
		s.Marshal(", m_dwDropID = ");
		s.Marshal(m_dwDropID);
		s.Marshal(", m_dwRemainTime = ");
		s.Marshal(m_dwRemainTime);
		s.Marshal(", m_bHasGotReward = ");
		s.Marshal(m_bHasGotReward);
		s.Marshal("}");
		// @maco_property_marshalstring(end)
		return sb;
	}
};
