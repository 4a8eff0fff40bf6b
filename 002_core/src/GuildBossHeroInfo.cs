/*
 * Bundles three SortedDictionary maps, each keyed by a UInt32: m_oHP maps to UInt32 values,
 * m_oReviveCount to UInt16 counts, and m_oHeroAttributes to HeroAttributes objects. The maps are
 * marshaled and unmarshaled in that fixed order, each into its existing instance. Nothing in this
 * class ties their key sets together, so a key may appear in one map and not another.
 */
using System;
using System.Collections.Generic;

public class GuildBossHeroInfo : OBBENOR.CData
{
	public System.Collections.Generic.SortedDictionary<UInt32, UInt32> m_oHP;
	public System.Collections.Generic.SortedDictionary<UInt32, UInt16> m_oReviveCount;
	public System.Collections.Generic.SortedDictionary<UInt32, HeroAttributes> m_oHeroAttributes;

	public GuildBossHeroInfo()
	{
		// All three maps are allocated here and never reassigned; Clear empties them and UnMarshal
		// fills them in place.
		m_oHP = new System.Collections.Generic.SortedDictionary<UInt32, UInt32>();
		m_oReviveCount = new System.Collections.Generic.SortedDictionary<UInt32, UInt16>();
		m_oHeroAttributes = new System.Collections.Generic.SortedDictionary<UInt32, HeroAttributes>();
	}

	public override void Clear()
	{
		m_oHP.Clear();
		m_oReviveCount.Clear();
		m_oHeroAttributes.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
		return new GuildBossHeroInfo();
	}

	public override OBBENOR.CData Clone()
	{
		var os = new COctetsStream();
		OBBENOR.CData clone = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;
		ros.Marshal(m_oHP);
		ros.Marshal(m_oReviveCount);
		ros.Marshal(m_oHeroAttributes);

		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;
		ros.UnMarshal(m_oHP);
		ros.UnMarshal(m_oReviveCount);
		ros.UnMarshal(m_oHeroAttributes);

		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		var csb = sb as CStringBuilder;
		csb.Marshal("GuildBossHeroInfo{");
		csb.Marshal("m_oHP = ");
		csb.Marshal(m_oHP);
		csb.Marshal(", ");
		csb.Marshal("m_oReviveCount = ");
		csb.Marshal(m_oReviveCount);
		csb.Marshal(", ");
		csb.Marshal("m_oHeroAttributes = ");
		csb.Marshal(m_oHeroAttributes);
		csb.Marshal("}");
		return sb;
	}
}
