/*
 * Applies a server notice that adds a cooldown-reduction coefficient to one unit. Marshal writes
 * the fields in the order unit ID, coefficient, minimum, and UnMarshal reads them back in that
 * same order, so the two methods must change together. Process finds the unit through the core's
 * unit factory and passes both floats to that unit's CoolDownList component. The constructor and
 * Clear reset the same three fields to zero so a pooled instance carries nothing over when it is
 * reused.
 */
using core.skill;
using core.unit;
using GameCore;
using OBBENOR;
/// <summary>
/// 增加冷却缩减系数
/// m_dwUnitID
/// m_fCoolDownCoef
/// m_fMinCoolDownCoef
/// </summary>
public class PtcG2CNtf_AddCoolDownCoef : CProtocol
{
	// PROTOCOL_TYPE
	public const uint PROTOCOL_TYPE = 1152;
	
	// 自动生成
	public uint m_dwUnitID;	// 单位ID
	public float m_fCoolDownCoef; 	// 缩减系数
	public float m_fMinCoolDownCoef;	// 最小冷却缩减系数

	/// <summary>
	/// Does nothing when the unit factory does not exist yet or no unit matches m_dwUnitID, so a
	/// notice for an unknown or removed unit is dropped silently.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore core = (CCore)pNetworkCallBack;
		if (core.UnitFactory == null)
		{
			return;
		}
		CUnit unit = core.UnitFactory.GetUnit(m_dwUnitID);
		
		if (unit != null)
		{
			CoolDownList list = unit.GetComponent(EUnitComponentType.CoolDownList) as CoolDownList;
			// Both the coefficient and its minimum go to AddCoolDownCoef; how they combine is
			// decided there. Units without the component are skipped.
			if (list != null)
				list.AddCoolDownCoef(m_fCoolDownCoef, m_fMinCoolDownCoef);
		}

	}
	//支持重用的构造函数
	public PtcG2CNtf_AddCoolDownCoef()
		: base(1152)
	{
		m_dwUnitID = 0;
		m_fCoolDownCoef = 0;
		m_fMinCoolDownCoef = 0;

	}
	//协议的名字
	public override string GetName()
	{
		return "PtcG2CNtf_AddCoolDownCoef";
	}
	//获取协议调试级别
	public override ushort GetProfileLevel()
	{
		return ProfileLevel.Level_3;
	}
	//清空该对象的内容
	public override void Clear()
	{
		m_dwUnitID = 0;
		m_fCoolDownCoef = 0;
		m_fMinCoolDownCoef = 0;
	}
	//协议是否能cache, 可以cache的协议发送时，不会发送给GS，而直接缓存在网关上，
	//等待游戏服务器需要时，直接从网关上取回
	public override bool IsCanCache()
	{
		return true;
	}
	//产生一个默认的该类协议对象
	public override CData CreateData()
	{
		return new PtcG2CNtf_AddCoolDownCoef();
	}
	//产生一个跟自己一样的协议对象
	public override CData Clone()
	{
		// Copies by a round trip through a fresh stream: this object is marshaled, then read back
		// into a new default instance. Any field left out of Marshal and UnMarshal would come back
		// at its default value.
		COctetsStream s = new COctetsStream();
		CData result = CreateData();
		s.Marshal(this);
		s.UnMarshal(result);
		return result;
	}
	//序列化协议
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.Marshal(m_dwUnitID);
		s.Marshal(m_fCoolDownCoef);
		s.Marshal(m_fMinCoolDownCoef);

		return os;
	}
	//反序列化协议
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.UnMarshal(ref m_dwUnitID);
		s.UnMarshal(ref m_fCoolDownCoef);
		s.UnMarshal(ref m_fMinCoolDownCoef);

		return os;
	}
	//打印成有格式的文本，主要用于调试
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("PtcG2CNtf_AddCoolDownCoef{");
		s.Marshal("m_dwUnitID = ");
		s.Marshal(m_dwUnitID);
		s.Marshal(", m_fCoolDownCoef = ");
		s.Marshal(m_fCoolDownCoef);
		s.Marshal(", m_fMinCoolDownCoef = ");
		s.Marshal(m_fMinCoolDownCoef);
		s.Marshal("}");
		return sb;
	}
}
