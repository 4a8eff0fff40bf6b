/*
 * Holds one SwordTombConf record as fourteen unsigned scalar fields (ushort and uint IDs, counts
 * and costs), covering cost tiers for one, ten and fifty challenges, several library IDs, a drop
 * item and count, and a VIP level requirement. The constructor and Clear both set every field to
 * zero. Marshal and UnMarshal move the fields in the same fixed order. Clone depends on that
 * pairing: it encodes into a fresh stream and decodes into a CreateData instance. MarshalString
 * prints the same fields in that order for debugging.
 */
using OBBENOR;

// data = SwordTombConf
      
public class SwordTombConf : CData
{

    // SwordTombID
    public ushort m_wID;

    // 循环组的大小
    public ushort m_wCycleCount;

    // 普通库SynConfID
    public uint m_dwNormalLibID;

    // 循环库SynConfID
    public uint m_dwCycleLibID;

    // 循环库2SynConfID
    public uint m_dwCycleLibID2;

    // 挑战一次消耗
    public uint m_dwOnceCost;

    // 挑战十次消耗
    public uint m_dwTenCost;

    // 挑战五十次消耗
    public uint m_dwFiftyCost;

    // 免费刷新次数
    public uint m_dwFreeRefresh;

    // 挑战仙塚消耗的道具id
    public uint m_dwSwordTombOnceItemID;

    // 掉落道具的id
    public uint m_dwDropItemID;

    // 掉落道具个数
    public ushort m_wDropItemCount;

    // 需要vip等级
    public ushort m_wNeedVipLevel;

    // 展示库SynConfID
    public uint m_dwShowLibID;

    /// <summary>
    /// Every field starts at 0; none is a reference type, so nothing needs allocating.
    /// </summary>
    public SwordTombConf()
    {
      m_wID = 0;
      m_wCycleCount = 0;
      m_dwNormalLibID = 0;
      m_dwCycleLibID = 0;
      m_dwCycleLibID2 = 0;
      m_dwOnceCost = 0;
      m_dwTenCost = 0;
      m_dwFiftyCost = 0;
      m_dwFreeRefresh = 0;
      m_dwSwordTombOnceItemID = 0;
      m_dwDropItemID = 0;
      m_wDropItemCount = 0;
      m_wNeedVipLevel = 0;
      m_dwShowLibID = 0;

    }

    public override void Clear()
    {
      // Resets to the same all-zero state as the constructor, so a cleared instance encodes the
      // same as a new one.
      m_wID = 0;
      m_wCycleCount = 0;
      m_dwNormalLibID = 0;
      m_dwCycleLibID = 0;
      m_dwCycleLibID2 = 0;
      m_dwOnceCost = 0;
      m_dwTenCost = 0;
      m_dwFiftyCost = 0;
      m_dwFreeRefresh = 0;
      m_dwSwordTombOnceItemID = 0;
      m_dwDropItemID = 0;
      m_wDropItemCount = 0;
      m_wNeedVipLevel = 0;
      m_dwShowLibID = 0;
    }

    public override CData CreateData()
    {
      return new SwordTombConf();
    }

    public override CData Clone()
    {
      // Because every field is a value type, this round-trip yields a copy that shares no
      // references with the source.
      COctetsStream os = new COctetsStream();
      CData data = this.CreateData();
      os.Marshal(this);
      os.UnMarshal(data);
      return data;
    }

    /// <summary>
    /// 编码
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
      COctetsStream real_os = (COctetsStream) (os);

      // The wire order is ushort, ushort, nine uints, ushort, ushort, uint. UnMarshal must mirror
      // it exactly, because each read consumes what the matching write produced, and any mismatch
      // misaligns every field after it.
      real_os.Marshal(m_wID);
      real_os.Marshal(m_wCycleCount);
      real_os.Marshal(m_dwNormalLibID);
      real_os.Marshal(m_dwCycleLibID);
      real_os.Marshal(m_dwCycleLibID2);
      real_os.Marshal(m_dwOnceCost);
      real_os.Marshal(m_dwTenCost);
      real_os.Marshal(m_dwFiftyCost);
      real_os.Marshal(m_dwFreeRefresh);
      real_os.Marshal(m_dwSwordTombOnceItemID);
      real_os.Marshal(m_dwDropItemID);
      real_os.Marshal(m_wDropItemCount);
      real_os.Marshal(m_wNeedVipLevel);
      real_os.Marshal(m_dwShowLibID);
      return os;
    }

    /// <summary>
    /// 解码
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
      COctetsStream real_os = (COctetsStream) (os);

      // Each field is passed by ref so the stream writes the decoded value into it, in exactly the
      // Marshal order.
      real_os.UnMarshal(ref m_wID);
      real_os.UnMarshal(ref m_wCycleCount);
      real_os.UnMarshal(ref m_dwNormalLibID);
      real_os.UnMarshal(ref m_dwCycleLibID);
      real_os.UnMarshal(ref m_dwCycleLibID2);
      real_os.UnMarshal(ref m_dwOnceCost);
      real_os.UnMarshal(ref m_dwTenCost);
      real_os.UnMarshal(ref m_dwFiftyCost);
      real_os.UnMarshal(ref m_dwFreeRefresh);
      real_os.UnMarshal(ref m_dwSwordTombOnceItemID);
      real_os.UnMarshal(ref m_dwDropItemID);
      real_os.UnMarshal(ref m_wDropItemCount);
      real_os.UnMarshal(ref m_wNeedVipLevel);
      real_os.UnMarshal(ref m_dwShowLibID);
      return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
      CStringBuilder real_sb = (CStringBuilder)sb;

      // The text form lists the fields as name = value pairs in wire order, inside the class
      // name's braces.
      real_sb.Marshal("SwordTombConf{");
      
      // append key-value of it's members
      
      real_sb.Marshal("m_wID = "); real_sb.Marshal(m_wID);
      real_sb.Marshal(", m_wCycleCount = "); real_sb.Marshal(m_wCycleCount);
      real_sb.Marshal(", m_dwNormalLibID = "); real_sb.Marshal(m_dwNormalLibID);
      real_sb.Marshal(", m_dwCycleLibID = "); real_sb.Marshal(m_dwCycleLibID);
      real_sb.Marshal(", m_dwCycleLibID2 = "); real_sb.Marshal(m_dwCycleLibID2);
      real_sb.Marshal(", m_dwOnceCost = "); real_sb.Marshal(m_dwOnceCost);
      real_sb.Marshal(", m_dwTenCost = "); real_sb.Marshal(m_dwTenCost);
      real_sb.Marshal(", m_dwFiftyCost = "); real_sb.Marshal(m_dwFiftyCost);
      real_sb.Marshal(", m_dwFreeRefresh = "); real_sb.Marshal(m_dwFreeRefresh);
      real_sb.Marshal(", m_dwSwordTombOnceItemID = "); real_sb.Marshal(m_dwSwordTombOnceItemID);
      real_sb.Marshal(", m_dwDropItemID = "); real_sb.Marshal(m_dwDropItemID);
      real_sb.Marshal(", m_wDropItemCount = "); real_sb.Marshal(m_wDropItemCount);
      real_sb.Marshal(", m_wNeedVipLevel = "); real_sb.Marshal(m_wNeedVipLevel);
      real_sb.Marshal(", m_dwShowLibID = "); real_sb.Marshal(m_dwShowLibID);

      real_sb.Marshal("}");

      return sb;
    }
}
