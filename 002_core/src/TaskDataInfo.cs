/*
 * Stores a task state, a UInt32 last-refresh value, a long run of UInt16 counters and two
 * UInt16-to-UInt16 maps, and serializes them as OBBENOR CData. Marshal writes the state, then the
 * refresh value, five counters, the two maps and twelve more counters. UnMarshal reads the
 * identical sequence, and MarshalString prints the same fields in the same order. The constructor
 * and Clear set the same values, so a cleared object matches a new one. Clone writes this object
 * into a temporary COctetsStream and reads it into a fresh instance from CreateData.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
public class TaskDataInfo : CData
{
    public TaskDataInfo()
    {
        // Field initializers run first and leave m_eState at 0, and this line then replaces it
        // with TASK_STATE_NONE. The round trip through byte keeps any value from 0 to 255
        // unchanged.
        m_eState = (ETaskState)((byte)ETaskState.TASK_STATE_NONE );
        m_dwLastRefreshTime = 0;
        m_wDrawCardCount = 0;
        m_wBuyGoldCount = 0;
        m_wStrengthenEquipCount = 0;
        m_wUpgradeSkillCount = 0;
        m_wArenaFightCount = 0;
        // Both maps are created only here, not at their declarations, so they exist on every
        // instance built by this constructor, including the one CreateData supplies to Clone.
        m_oPassGateCount = new System.Collections.Generic.SortedDictionary< System.UInt16, System.UInt16 >( );
        m_oFinishActivityCount = new System.Collections.Generic.SortedDictionary< System.UInt16, System.UInt16 >( );
        m_wBuyTiliCount = 0;
        m_wRefiningEquipCount = 0;
        m_wJieBiaoCount = 0;
        m_wHuBiaoHoursCount = 0;
        m_wWuShuangCount = 0;
        m_wZhengBaCount = 0;
        m_wTaoHuaCount = 0;
        m_wEnChouCount = 0;
        m_wDianJinCount = 0;
        m_wEnchantCount = 0;
        m_wHundredsTowersCount = 0;
        m_wOnlineArenaCount = 0;
    }
    public override  void  Clear()
    {
        // Must reset the same fields to the same values as the constructor; a field left out here
        // would keep its old value after Clear.
        m_eState = (ETaskState)((byte)ETaskState.TASK_STATE_NONE );
        m_dwLastRefreshTime = 0;
        m_wDrawCardCount = 0;
        m_wBuyGoldCount = 0;
        m_wStrengthenEquipCount = 0;
        m_wUpgradeSkillCount = 0;
        m_wArenaFightCount = 0;
        // Empties the two maps in place instead of replacing them, so a later UnMarshal fills
        // these same map objects.
        m_oPassGateCount .Clear ();
        m_oFinishActivityCount .Clear ();
        m_wBuyTiliCount = 0;
        m_wRefiningEquipCount = 0;
        m_wJieBiaoCount = 0;
        m_wHuBiaoHoursCount = 0;
        m_wWuShuangCount = 0;
        m_wZhengBaCount = 0;
        m_wTaoHuaCount = 0;
        m_wEnChouCount = 0;
        m_wDianJinCount = 0;
        m_wEnchantCount = 0;
        m_wHundredsTowersCount = 0;
        m_wOnlineArenaCount = 0;
    }
    public override CData CreateData()
    {
        return new TaskDataInfo();
    }
    public override CData Clone()
    {
        // The copy is rebuilt by serialization, so any field that Marshal and UnMarshal do not
        // both handle would not reach the clone.
        IOctetsStream tmpStream = new COctetsStream();
        CData newData = CreateData();
        tmpStream .Marshal(this);
        tmpStream .UnMarshal(newData);
        return newData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The enum and map overloads exist only on COctetsStream, so os must be one; any other
        // IOctetsStream fails this cast with InvalidCastException.
        COctetsStream tmpStream = ((COctetsStream)os);
        // The write order is fixed: state, refresh value, DrawCard through ArenaFight, then the
        // two maps, then BuyTili through OnlineArena. A new field must go at the same spot in
        // UnMarshal and MarshalString as well, or every later value is read from the wrong place.
        tmpStream .Marshal(m_eState );
        os .Marshal(((System.UInt32)m_dwLastRefreshTime) );
        // The UInt16 casts only choose the overload; the fields are already UInt16, so nothing is
        // narrowed, and 65535 is written as 65535.
        os .Marshal(((System.UInt16)m_wDrawCardCount) );
        os .Marshal(((System.UInt16)m_wBuyGoldCount) );
        os .Marshal(((System.UInt16)m_wStrengthenEquipCount) );
        os .Marshal(((System.UInt16)m_wUpgradeSkillCount) );
        os .Marshal(((System.UInt16)m_wArenaFightCount) );
        // The maps sit in the middle of the sequence, so their encoded length decides where
        // m_wBuyTiliCount begins when the data is read back.
        tmpStream .Marshal(((System.Collections.Generic.SortedDictionary< System.UInt16, System.UInt16 > )m_oPassGateCount) );
        tmpStream .Marshal(((System.Collections.Generic.SortedDictionary< System.UInt16, System.UInt16 > )m_oFinishActivityCount) );
        os .Marshal(((System.UInt16)m_wBuyTiliCount) );
        os .Marshal(((System.UInt16)m_wRefiningEquipCount) );
        os .Marshal(((System.UInt16)m_wJieBiaoCount) );
        os .Marshal(((System.UInt16)m_wHuBiaoHoursCount) );
        os .Marshal(((System.UInt16)m_wWuShuangCount) );
        os .Marshal(((System.UInt16)m_wZhengBaCount) );
        os .Marshal(((System.UInt16)m_wTaoHuaCount) );
        os .Marshal(((System.UInt16)m_wEnChouCount) );
        os .Marshal(((System.UInt16)m_wDianJinCount) );
        os .Marshal(((System.UInt16)m_wEnchantCount) );
        os .Marshal(((System.UInt16)m_wHundredsTowersCount) );
        os .Marshal(((System.UInt16)m_wOnlineArenaCount) );
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Each block below seeds temp with the current field value and passes it by ref so the
        // stream can overwrite it, then stores it back. A cast expression is not a variable and
        // cannot be passed by ref.
        COctetsStream tmpStream = ((COctetsStream)os);
        {
            ETaskState temp = ((ETaskState)m_eState);
            // The state is read through the COctetsStream enum overload, matching the write in
            // Marshal, while the counters use IOctetsStream.
            tmpStream .UnMarshal(ref temp );
            m_eState = ((ETaskState)temp );
        }
        {
            System.UInt32 temp = ((System.UInt32)m_dwLastRefreshTime);
            os .UnMarshal(ref temp );
            m_dwLastRefreshTime = ((System.UInt32)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wDrawCardCount);
            os .UnMarshal(ref temp );
            m_wDrawCardCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wBuyGoldCount);
            os .UnMarshal(ref temp );
            m_wBuyGoldCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wStrengthenEquipCount);
            os .UnMarshal(ref temp );
            m_wStrengthenEquipCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wUpgradeSkillCount);
            os .UnMarshal(ref temp );
            m_wUpgradeSkillCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wArenaFightCount);
            os .UnMarshal(ref temp );
            m_wArenaFightCount = ((System.UInt16)temp );
        }
        // Reads into the existing map objects, so neither may be null; after the constructor or
        // Clear they exist and are empty.
        tmpStream .UnMarshal(((System.Collections.Generic.SortedDictionary< System.UInt16, System.UInt16 > )m_oPassGateCount ));
        tmpStream .UnMarshal(((System.Collections.Generic.SortedDictionary< System.UInt16, System.UInt16 > )m_oFinishActivityCount ));
        {
            // The twelve counters after the maps follow in declaration order, matching Marshal's
            // writes one for one.
            System.UInt16 temp = ((System.UInt16)m_wBuyTiliCount);
            os .UnMarshal(ref temp );
            m_wBuyTiliCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wRefiningEquipCount);
            os .UnMarshal(ref temp );
            m_wRefiningEquipCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wJieBiaoCount);
            os .UnMarshal(ref temp );
            m_wJieBiaoCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wHuBiaoHoursCount);
            os .UnMarshal(ref temp );
            m_wHuBiaoHoursCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wWuShuangCount);
            os .UnMarshal(ref temp );
            m_wWuShuangCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wZhengBaCount);
            os .UnMarshal(ref temp );
            m_wZhengBaCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wTaoHuaCount);
            os .UnMarshal(ref temp );
            m_wTaoHuaCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wEnChouCount);
            os .UnMarshal(ref temp );
            m_wEnChouCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wDianJinCount);
            os .UnMarshal(ref temp );
            m_wDianJinCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wEnchantCount);
            os .UnMarshal(ref temp );
            m_wEnchantCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wHundredsTowersCount);
            os .UnMarshal(ref temp );
            m_wHundredsTowersCount = ((System.UInt16)temp );
        }
        {
            System.UInt16 temp = ((System.UInt16)m_wOnlineArenaCount);
            os .UnMarshal(ref temp );
            m_wOnlineArenaCount = ((System.UInt16)temp );
        }
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // The map overloads exist only on CStringBuilder, so sb must be one, or this cast throws.
        CStringBuilder tmpStream = ((CStringBuilder)sb);
        sb .Marshal("TaskDataInfo{");
        sb .Marshal("m_eState = ");
        // Enum ToString yields the member name, or the plain number if the value matches no
        // ETaskState member.
        sb .Marshal(((ETaskState)m_eState) .ToString() );
        sb .Marshal(", m_dwLastRefreshTime = ");
        sb .Marshal(((System.UInt32)m_dwLastRefreshTime) );
        sb .Marshal(", m_wDrawCardCount = ");
        sb .Marshal(((System.UInt16)m_wDrawCardCount) );
        sb .Marshal(", m_wBuyGoldCount = ");
        sb .Marshal(((System.UInt16)m_wBuyGoldCount) );
        sb .Marshal(", m_wStrengthenEquipCount = ");
        sb .Marshal(((System.UInt16)m_wStrengthenEquipCount) );
        sb .Marshal(", m_wUpgradeSkillCount = ");
        sb .Marshal(((System.UInt16)m_wUpgradeSkillCount) );
        sb .Marshal(", m_wArenaFightCount = ");
        sb .Marshal(((System.UInt16)m_wArenaFightCount) );
        sb .Marshal(", m_oPassGateCount = ");
        tmpStream .Marshal(((System.Collections.Generic.SortedDictionary< System.UInt16, System.UInt16 > )m_oPassGateCount) );
        sb .Marshal(", m_oFinishActivityCount = ");
        tmpStream .Marshal(((System.Collections.Generic.SortedDictionary< System.UInt16, System.UInt16 > )m_oFinishActivityCount) );
        sb .Marshal(", m_wBuyTiliCount = ");
        sb .Marshal(((System.UInt16)m_wBuyTiliCount) );
        sb .Marshal(", m_wRefiningEquipCount = ");
        sb .Marshal(((System.UInt16)m_wRefiningEquipCount) );
        sb .Marshal(", m_wJieBiaoCount = ");
        sb .Marshal(((System.UInt16)m_wJieBiaoCount) );
        sb .Marshal(", m_wHuBiaoHoursCount = ");
        sb .Marshal(((System.UInt16)m_wHuBiaoHoursCount) );
        sb .Marshal(", m_wWuShuangCount = ");
        sb .Marshal(((System.UInt16)m_wWuShuangCount) );
        sb .Marshal(", m_wZhengBaCount = ");
        sb .Marshal(((System.UInt16)m_wZhengBaCount) );
        sb .Marshal(", m_wTaoHuaCount = ");
        sb .Marshal(((System.UInt16)m_wTaoHuaCount) );
        sb .Marshal(", m_wEnChouCount = ");
        sb .Marshal(((System.UInt16)m_wEnChouCount) );
        sb .Marshal(", m_wDianJinCount = ");
        sb .Marshal(((System.UInt16)m_wDianJinCount) );
        sb .Marshal(", m_wEnchantCount = ");
        sb .Marshal(((System.UInt16)m_wEnchantCount) );
        sb .Marshal(", m_wHundredsTowersCount = ");
        sb .Marshal(((System.UInt16)m_wHundredsTowersCount) );
        sb .Marshal(", m_wOnlineArenaCount = ");
        sb .Marshal(((System.UInt16)m_wOnlineArenaCount) );
        sb .Marshal("}");
        return sb;
    }
    /// <summary>
    /// Declaration order mirrors the order Marshal writes and UnMarshal reads.
    /// </summary>
    public ETaskState m_eState = 0;
    /// <summary>
    /// A UInt32 from 0 to 4294967295, stored and moved as is with no conversion in this class.
    /// </summary>
    public System.UInt32 m_dwLastRefreshTime = 0;
    /// <summary>
    /// Each counter is UInt16 with a range of 0 to 65535. Nothing in this class increments them or
    /// limits their values.
    /// </summary>
    public System.UInt16 m_wDrawCardCount = 0;
    public System.UInt16 m_wBuyGoldCount = 0;
    public System.UInt16 m_wStrengthenEquipCount = 0;
    public System.UInt16 m_wUpgradeSkillCount = 0;
    public System.UInt16 m_wArenaFightCount = 0;
    /// <summary>
    /// Keyed and valued by UInt16. There is no initializer here, so the constructor must create
    /// this map before any Clear, Marshal or UnMarshal call.
    /// </summary>
    public System.Collections.Generic.SortedDictionary< System.UInt16, System.UInt16 > m_oPassGateCount;
    public System.Collections.Generic.SortedDictionary< System.UInt16, System.UInt16 > m_oFinishActivityCount;
    /// <summary>
    /// These counters come after both maps on the wire, unlike the five counters declared above
    /// them.
    /// </summary>
    public System.UInt16 m_wBuyTiliCount = 0;
    public System.UInt16 m_wRefiningEquipCount = 0;
    public System.UInt16 m_wJieBiaoCount = 0;
    public System.UInt16 m_wHuBiaoHoursCount = 0;
    public System.UInt16 m_wWuShuangCount = 0;
    public System.UInt16 m_wZhengBaCount = 0;
    public System.UInt16 m_wTaoHuaCount = 0;
    public System.UInt16 m_wEnChouCount = 0;
    public System.UInt16 m_wDianJinCount = 0;
    public System.UInt16 m_wEnchantCount = 0;
    public System.UInt16 m_wHundredsTowersCount = 0;
    public System.UInt16 m_wOnlineArenaCount = 0;
}
