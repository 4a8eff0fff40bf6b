/*
 * Gathers one account's entry: identity and display fields, a team ID, total account damage, a
 * uint-to-uint damage map, a kill count, two uint lists and a score. It is a CData record that
 * Marshal writes to a COctetsStream field by field and UnMarshal reads back in identical order.
 * The three collections are filled in place rather than replaced. Clone round-trips through a
 * fresh stream into a CreateData instance, so the copy owns new collections.
 */
using OBBENOR;
using System.Collections.Generic;

public class DamageData : CData
{
    public ulong m_qwAccountID;
    public string m_strName;
    public ulong m_qwHeadImageID;
    public ushort m_wLevel;
    public byte m_btVipLevel;
    public uint m_dwHeadFrameID;
    public uint m_dwTeamID;
    public uint m_dwAccountDamage;
    /// <summary>
    /// Keys and values are both uint. A SortedDictionary enumerates keys in ascending order, not in
    /// insertion order.
    /// </summary>
    public SortedDictionary<uint, uint> m_oHeroDamages;
    public uint m_dwKillCount;
    /// <summary>
    /// Both lists keep entries in the order they were stored, and nothing here sorts them.
    /// </summary>
    public List<uint> m_oHeroSort;
    public List<uint> m_oWinTeamSort;
    public uint m_dwScore;

    public DamageData()
    {
        m_qwAccountID = 0;
        m_strName = "";
        m_qwHeadImageID = 0;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_dwHeadFrameID = 0;
        m_dwTeamID = 0;
        m_dwAccountDamage = 0;
        // Collections are built once here. Clear empties them in place and UnMarshal fills these
        // same instances, so they are expected to be non-null.
        m_oHeroDamages = new SortedDictionary<uint, uint>();
        m_dwKillCount = 0;
        m_oHeroSort = new List<uint>();
        m_oWinTeamSort = new List<uint>();
        m_dwScore = 0;
    }
    public override void Clear()
    {
        m_qwAccountID = 0;
        m_strName = "";
        m_qwHeadImageID = 0;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_dwHeadFrameID = 0;
        m_dwTeamID = 0;
        m_dwAccountDamage = 0;
        // Clear resets every field like the constructor but keeps the collection objects, so any
        // reference held elsewhere sees them emptied.
        m_oHeroDamages.Clear();
        m_dwKillCount = 0;
        m_oHeroSort.Clear();
        m_oWinTeamSort.Clear();
        m_dwScore = 0;
    }
    public override CData CreateData()
    {
        return new DamageData();
    }
    public override CData Clone()
    {
        COctetsStream buff = new COctetsStream();
        CData targetObj = CreateData();
        buff.Marshal((CData)this);
        buff.UnMarshal(targetObj);

        return targetObj;		
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        buff.Marshal(m_qwAccountID);
        buff.Marshal(m_strName);
        buff.Marshal(m_qwHeadImageID);
        buff.Marshal(m_wLevel);
        buff.Marshal(m_btVipLevel);
        buff.Marshal(m_dwHeadFrameID);
        buff.Marshal(m_dwTeamID);
        buff.Marshal(m_dwAccountDamage);
        buff.Marshal(m_oHeroDamages);
        buff.Marshal(m_dwKillCount);
        buff.Marshal(m_oHeroSort);
        buff.Marshal(m_oWinTeamSort);
        buff.Marshal(m_dwScore);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        buff.UnMarshal(ref m_qwAccountID);
        buff.UnMarshal(ref m_strName);
        buff.UnMarshal(ref m_qwHeadImageID);
        buff.UnMarshal(ref m_wLevel);
        buff.UnMarshal(ref m_btVipLevel);
        buff.UnMarshal(ref m_dwHeadFrameID);
        buff.UnMarshal(ref m_dwTeamID);
        buff.UnMarshal(ref m_dwAccountDamage);
        // Collections are passed without ref, unlike the scalar fields, because UnMarshal fills
        // the existing instances.
        buff.UnMarshal(m_oHeroDamages);
        buff.UnMarshal(ref m_dwKillCount);
        buff.UnMarshal(m_oHeroSort);
        buff.UnMarshal(m_oWinTeamSort);
        buff.UnMarshal(ref m_dwScore);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder rt = (CStringBuilder)sb;
        rt.Marshal("DamageData{");
        rt.Marshal("m_qwAccountID = ");
        rt.Marshal(m_qwAccountID);
        rt.Marshal(", m_strName = ");
        rt.Marshal(m_strName);
        rt.Marshal(", m_qwHeadImageID = ");
        rt.Marshal(m_qwHeadImageID);
        rt.Marshal(", m_wLevel = ");
        rt.Marshal(m_wLevel);
        rt.Marshal(", m_btVipLevel = ");
        // The byte VIP level is passed as an int, so this call binds to an overload taking int.
        rt.Marshal((int)m_btVipLevel);
        rt.Marshal(", m_dwHeadFrameID = ");
        rt.Marshal(m_dwHeadFrameID);
        rt.Marshal(", m_dwTeamID = ");
        rt.Marshal(m_dwTeamID);
        rt.Marshal(", m_dwAccountDamage = ");
        rt.Marshal(m_dwAccountDamage);
        rt.Marshal(", m_oHeroDamages = ");
        rt.Marshal(m_oHeroDamages);
        rt.Marshal(", m_dwKillCount = ");
        rt.Marshal(m_dwKillCount);
        rt.Marshal(", m_oHeroSort = ");
        rt.Marshal(m_oHeroSort);
        rt.Marshal(", m_oWinTeamSort = ");
        rt.Marshal(m_oWinTeamSort);
        rt.Marshal(", m_dwScore = ");
        rt.Marshal(m_dwScore);
        rt.Marshal("}");
        return sb;
    }
}
