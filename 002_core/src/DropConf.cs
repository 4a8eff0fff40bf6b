/*
 * Holds the drop settings for one m_wDropID. These are a gold amount with an offset, a m_wYuanBao
 * amount with an offset, m_dwTili, a byte loop range, a double loss parameter, a list of
 * DropItemConf entries, m_dwGuildContribution and a random mode. Marshal and UnMarshal handle all
 * twelve fields in the same order, and Clone uses that pair to copy into a new instance from
 * CreateData. MarshalString prints the same fields as labelled text.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

public class DropConf : CData
{
	//
	// constructor and public interface
	//
	public DropConf()
	{
		m_wDropID = 0;
		m_nGold = 0;
		m_wGoldOffset = 0;
		m_wYuanBao = 0;
		m_wYuanBaoOffset = 0;
		m_dwTili = 0;
		m_btLoopLowerLimit = 0;
		m_btLoopUpperLimit = 0;
		m_dLossParam = 0;
		m_oVecDropsItem = new List<DropItemConf>();
		m_dwGuildContribution = 0;
		// The random mode starts as ERM_FAKE_RAND, and Clear sets it back to that value, so a
		// cleared object matches a new one.
		m_eRandMode = ERandMode.ERM_FAKE_RAND;
	}

	// clear
	public override void Clear()
	{
		m_wDropID = 0;
		m_nGold = 0;
		m_wGoldOffset = 0;
		m_wYuanBao = 0;
		m_wYuanBaoOffset = 0;
		m_dwTili = 0;
		m_btLoopLowerLimit = 0;
		m_btLoopUpperLimit = 0;
		m_dLossParam = 0;
		m_oVecDropsItem.Clear();
		m_dwGuildContribution = 0;
		m_eRandMode = ERandMode.ERM_FAKE_RAND;
	}

	// create new data
	public override CData CreateData() { return new DropConf(); }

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

		// The ID goes first and the enum last, and this sequence is the byte layout. A new field
		// must be added at the same position in both Marshal and UnMarshal.
		real_os.Marshal(m_wDropID);
		real_os.Marshal(m_nGold);
		real_os.Marshal(m_wGoldOffset);
		real_os.Marshal(m_wYuanBao);
		real_os.Marshal(m_wYuanBaoOffset);
		real_os.Marshal(m_dwTili);
		real_os.Marshal(m_btLoopLowerLimit);
		real_os.Marshal(m_btLoopUpperLimit);
		real_os.Marshal(m_dLossParam);
		real_os.Marshal(m_oVecDropsItem);
		real_os.Marshal(m_dwGuildContribution);
		real_os.Marshal(m_eRandMode);
		return os;
	}      
	// unmarshal
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream real_os = (COctetsStream)os;
		real_os.UnMarshal(ref m_wDropID);
		real_os.UnMarshal(ref m_nGold);
		real_os.UnMarshal(ref m_wGoldOffset);
		real_os.UnMarshal(ref m_wYuanBao);
		real_os.UnMarshal(ref m_wYuanBaoOffset);
		real_os.UnMarshal(ref m_dwTili);
		real_os.UnMarshal(ref m_btLoopLowerLimit);
		real_os.UnMarshal(ref m_btLoopUpperLimit);
		real_os.UnMarshal(ref m_dLossParam);
		real_os.UnMarshal(m_oVecDropsItem);
		real_os.UnMarshal(ref m_dwGuildContribution);
		// The enum is read by ref, like the scalar fields. The item list above is passed without
		// ref and is filled in its existing object.
		real_os.UnMarshal(ref m_eRandMode);
		return os;
	}
	// marshal string
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder real_sb = (CStringBuilder)sb;
		real_sb.Marshal("DropConf{");

		real_sb.Marshal("m_wDropID = ");
		real_sb.Marshal(m_wDropID);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_nGold = ");
		real_sb.Marshal(m_nGold);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_wGoldOffset = ");
		real_sb.Marshal(m_wGoldOffset);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_wYuanBao = ");
		real_sb.Marshal(m_wYuanBao);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_wYuanBaoOffset = ");
		real_sb.Marshal(m_wYuanBaoOffset);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_dwTili = ");
		real_sb.Marshal(m_dwTili);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_btLoopLowerLimit = ");
		// Both byte bounds are cast to Int32 before they are written, so the text shows them as
		// plain numbers.
		real_sb.Marshal((Int32)m_btLoopLowerLimit);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_btLoopUpperLimit = ");
		real_sb.Marshal((Int32)m_btLoopUpperLimit);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_dLossParam = ");
		real_sb.Marshal(m_dLossParam);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_oVecDropsItem = ");
		real_sb.Marshal(m_oVecDropsItem);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_dwGuildContribution = ");
		real_sb.Marshal(m_dwGuildContribution);
		real_sb.Marshal(", ");
		real_sb.Marshal("m_eRandMode = ");
		// The enum is written by name through ToString, not as its numeric value.
		real_sb.Marshal(m_eRandMode.ToString());

		real_sb.Marshal("}");
		return sb;
	}


	//
	//  field
	//
	public ushort m_wDropID;		// "掉落池的ID"
	public int m_nGold;
	public ushort m_wGoldOffset;		// "掉落的金币的浮动值"
	public ushort m_wYuanBao;		// "元宝的数量"
	public ushort m_wYuanBaoOffset;		// "元宝偏差"
	public uint m_dwTili;		// "掉落体力数量"
	/// <summary>
	/// The lower and upper loop bounds are separate bytes, each from 0 to 255. Nothing in this
	/// class requires the lower bound to be no greater than the upper.
	/// </summary>
	public byte m_btLoopLowerLimit;		// "循环掉落的下限"
	public byte m_btLoopUpperLimit;		// "循环掉落的上限"
	public double m_dLossParam;		// "亏损补偿系数"
	public List<DropItemConf> m_oVecDropsItem;		// "物品掉落列表"
	public uint m_dwGuildContribution;		// "掉落公会贡献度"
	public ERandMode m_eRandMode;		// "掉落物随机方式"
}
