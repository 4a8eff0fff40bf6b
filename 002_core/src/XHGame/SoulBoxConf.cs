using System.Collections.Generic;
using OBBENOR;

#if CLIENT 
namespace XHGame{
#endif
public class SoulBoxConf : CData
{
	public string m_strBeginTime; // 活动开始时间戳
	public uint m_dwWeekDropID; // 周礼包ID
	public ushort m_wWeekProb; // 周礼包概率(万分比)
	public List<uint> m_oWeekHot; // 周限定清单
	public List<uint> m_oNextWeekHot; // 下周限定清单
	public uint m_dwDayDropID; // 日礼包ID
	public List<uint> m_oDayHot; // 日限定清单
	public ushort m_wVipLevel; // vip等级
	public uint m_dwOnceCost; // 单抽消耗通用货币数量
	public uint m_dwTenCost; // 十连抽消耗通用货币数量
	public ushort m_wCycleCount; // 循环次数
	public uint m_dwCycleLibID; // 循环库
	public uint m_dwCycleLibID2; // 循环库2
	public uint m_dwDropItemID; // 概率掉落
	public ushort m_wDropItemCount; // 开启概率掉落的循环次数
	public uint m_dwShowLibID; // 左侧显示库

	public SoulBoxConf() 
	{
		m_strBeginTime = "";
		m_dwWeekDropID = 0;
		m_wWeekProb = 0;
		m_oWeekHot = new List<uint>();
		m_oNextWeekHot = new List<uint>();
		m_dwDayDropID = 0;
		m_oDayHot = new List<uint>();
		m_wVipLevel = 0;
		m_dwOnceCost = 0;
		m_dwTenCost = 0;
		m_wCycleCount = 0;
		m_dwCycleLibID = 0;
		m_dwCycleLibID2 = 0;
		m_dwDropItemID = 0;
		m_wDropItemCount = 0;
		m_dwShowLibID = 0;
	}

	public override void Clear()
	{
		m_strBeginTime = "";
		m_dwWeekDropID = 0;
		m_wWeekProb = 0;
		m_oWeekHot.Clear();
		m_oNextWeekHot.Clear();
		m_dwDayDropID = 0;
		m_oDayHot.Clear();
		m_wVipLevel = 0;
		m_dwOnceCost = 0;
		m_dwTenCost = 0;
		m_wCycleCount = 0;
		m_dwCycleLibID = 0;
		m_dwCycleLibID2 = 0;
		m_dwDropItemID = 0;
		m_wDropItemCount = 0;
		m_dwShowLibID = 0;

	}

	public override CData CreateData()
	{
		return new SoulBoxConf();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData copy = CreateData();
		((IOctetsStream)os).Marshal((CData)this);
		((IOctetsStream)os).UnMarshal(copy);
		
		return copy;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream tos = (COctetsStream)os;
		((IOctetsStream)tos).Marshal(m_strBeginTime);		
		((IOctetsStream)tos).Marshal(m_dwWeekDropID);		
		((IOctetsStream)tos).Marshal(m_wWeekProb);		
		tos.Marshal(m_oWeekHot);		
		tos.Marshal(m_oNextWeekHot);		
		((IOctetsStream)tos).Marshal(m_dwDayDropID);		
		tos.Marshal(m_oDayHot);		
		((IOctetsStream)tos).Marshal(m_wVipLevel);		
		((IOctetsStream)tos).Marshal(m_dwOnceCost);		
		((IOctetsStream)tos).Marshal(m_dwTenCost);		
		((IOctetsStream)tos).Marshal(m_wCycleCount);		
		((IOctetsStream)tos).Marshal(m_dwCycleLibID);		
		((IOctetsStream)tos).Marshal(m_dwCycleLibID2);		
		((IOctetsStream)tos).Marshal(m_dwDropItemID);		
		((IOctetsStream)tos).Marshal(m_wDropItemCount);		
		((IOctetsStream)tos).Marshal(m_dwShowLibID);		

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream tos = (COctetsStream)os;
		((IOctetsStream)tos).UnMarshal(ref m_strBeginTime);		
		((IOctetsStream)tos).UnMarshal(ref m_dwWeekDropID);		
		((IOctetsStream)tos).UnMarshal(ref m_wWeekProb);		
		tos.UnMarshal(m_oWeekHot);		
		tos.UnMarshal(m_oNextWeekHot);		
		((IOctetsStream)tos).UnMarshal(ref m_dwDayDropID);		
		tos.UnMarshal(m_oDayHot);		
		((IOctetsStream)tos).UnMarshal(ref m_wVipLevel);		
		((IOctetsStream)tos).UnMarshal(ref m_dwOnceCost);		
		((IOctetsStream)tos).UnMarshal(ref m_dwTenCost);		
		((IOctetsStream)tos).UnMarshal(ref m_wCycleCount);		
		((IOctetsStream)tos).UnMarshal(ref m_dwCycleLibID);		
		((IOctetsStream)tos).UnMarshal(ref m_dwCycleLibID2);		
		((IOctetsStream)tos).UnMarshal(ref m_dwDropItemID);		
		((IOctetsStream)tos).UnMarshal(ref m_wDropItemCount);		
		((IOctetsStream)tos).UnMarshal(ref m_dwShowLibID);		

		return os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder tsb = (CStringBuilder)sb;
		((IStringBuilder)tsb).Marshal("SoulBoxConf{");
		((IStringBuilder)tsb).Marshal("m_strBeginTime = ");
		((IStringBuilder)tsb).Marshal(m_strBeginTime);
		((IStringBuilder)tsb).Marshal(", m_dwWeekDropID = ");
		((IStringBuilder)tsb).Marshal(m_dwWeekDropID);
		((IStringBuilder)tsb).Marshal(", m_wWeekProb = ");
		((IStringBuilder)tsb).Marshal(m_wWeekProb);
		((IStringBuilder)tsb).Marshal(", m_oWeekHot = ");
		tsb.Marshal(m_oWeekHot);
		((IStringBuilder)tsb).Marshal(", m_oNextWeekHot = ");
		tsb.Marshal(m_oNextWeekHot);
		((IStringBuilder)tsb).Marshal(", m_dwDayDropID = ");
		((IStringBuilder)tsb).Marshal(m_dwDayDropID);
		((IStringBuilder)tsb).Marshal(", m_oDayHot = ");
		tsb.Marshal(m_oDayHot);
		((IStringBuilder)tsb).Marshal(", m_wVipLevel = ");
		((IStringBuilder)tsb).Marshal(m_wVipLevel);
		((IStringBuilder)tsb).Marshal(", m_dwOnceCost = ");
		((IStringBuilder)tsb).Marshal(m_dwOnceCost);
		((IStringBuilder)tsb).Marshal(", m_dwTenCost = ");
		((IStringBuilder)tsb).Marshal(m_dwTenCost);
		((IStringBuilder)tsb).Marshal(", m_wCycleCount = ");
		((IStringBuilder)tsb).Marshal(m_wCycleCount);
		((IStringBuilder)tsb).Marshal(", m_dwCycleLibID = ");
		((IStringBuilder)tsb).Marshal(m_dwCycleLibID);
		((IStringBuilder)tsb).Marshal(", m_dwCycleLibID2 = ");
		((IStringBuilder)tsb).Marshal(m_dwCycleLibID2);
		((IStringBuilder)tsb).Marshal(", m_dwDropItemID = ");
		((IStringBuilder)tsb).Marshal(m_dwDropItemID);
		((IStringBuilder)tsb).Marshal(", m_wDropItemCount = ");
		((IStringBuilder)tsb).Marshal(m_wDropItemCount);
		((IStringBuilder)tsb).Marshal(", m_dwShowLibID = ");
		((IStringBuilder)tsb).Marshal(m_dwShowLibID);
		((IStringBuilder)tsb).Marshal("}");
		return sb;
	}

}
#if CLIENT 
}
#endif
