/*
 * Carries a single item-type value as a request argument, written and read as one enum through the
 * stream methods. Clone copies it by marshalling into a new stream and unmarshalling into a fresh
 * instance.
 */
using OBBENOR;

public class ItemReqArg : CData {
    public EItemType m_eItemType; //#请求类型
    
    public ItemReqArg() {
        // ITEMTYPE_NONE is the default for both a new and a cleared argument, so an unset request
        // carries that type.
        m_eItemType = EItemType.ITEMTYPE_NONE;
    }

    public override void Clear() {
        m_eItemType = EItemType.ITEMTYPE_NONE;
    }

    public override CData CreateData() {
        return new ItemReqArg();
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

        stream.Marshal(m_eItemType);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_eItemType);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder stream = (CStringBuilder)sb;

        stream.Marshal("ItemReqArg{");
        stream.Marshal("m_eItemType = ");
        stream.Marshal(m_eItemType.ToString());
        stream.Marshal("}");

        return sb;
    }
}
