/*
 * Links an item ID to a use type and a uint value and serialises them in that order. Marshal and
 * UnMarshal must keep the same order, Clone round-trips through a new stream into a fresh
 * instance, and Clear restores the constructor defaults.
 */
using OBBENOR;

public class ItemUseCfg : CData {
    public uint m_dwItemID; //#物品ID
    public EItemUseType m_eUseType; //#物品使用类型
    public uint m_dwNumerical; //#数值(使用物品类型未定义值时，0无意义;正数为对应属性时变更的值;负数为绝对值对应的常量ID)
    
    public ItemUseCfg() {
        m_dwItemID = 0;
        // EIUT_NONE is the default for both a new and a cleared instance.
        m_eUseType = EItemUseType.EIUT_NONE;
        m_dwNumerical = 0;
    }

    public override void Clear() {
        m_dwItemID = 0;
        m_eUseType = EItemUseType.EIUT_NONE;
        m_dwNumerical = 0;
    }

    public override CData CreateData() {
        return new ItemUseCfg();
    }

    public override CData Clone() {
        COctetsStream stream = new COctetsStream();
        stream.Marshal(this);

        CData dest = CreateData();
        stream.UnMarshal(dest);

        return dest;
    }

    public override IOctetsStream Marshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        stream.Marshal(m_dwItemID);
        // The enum sits between the two uints; UnMarshal must read it in the same slot or the
        // value after it is misread.
        stream.Marshal(m_eUseType);
        stream.Marshal(m_dwNumerical);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_dwItemID);
        stream.UnMarshal(ref m_eUseType);
        stream.UnMarshal(ref m_dwNumerical);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder stream = (CStringBuilder)sb;

        stream.Marshal("ItemUseCfg{");
        stream.Marshal("m_dwItemID = ");
        stream.Marshal(m_dwItemID);
        stream.Marshal(", m_eUseType = ");
        // The use type is dumped by its enum name, e.g. EIUT_NONE for a fresh instance, while the
        // value after it prints as a plain number.
        stream.Marshal(m_eUseType.ToString());
        stream.Marshal(", m_dwNumerical = ");
        stream.Marshal(m_dwNumerical);
        stream.Marshal("}");

        return sb;
    }
}
