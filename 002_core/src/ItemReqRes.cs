/*
 * Pairs a client return code with a nested ItemTypeDBData and serialises them in that order, the
 * nested object writing its own fields after the code. UnMarshal reads the code first and then
 * fills the existing nested object.
 */
using OBBENOR;

public class ItemReqRes : CData {
    public ECliRetCode m_eErrCode; //#错误码
    public ItemTypeDBData m_oItemTypeDBData; //#单类型道具列表(若错码为成功,意指广播的内容)
    
    public ItemReqRes() {
        // A new response starts as success and Clear restores that, so a response whose code is
        // never set reports success.
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_oItemTypeDBData = new ItemTypeDBData();
    }

    public override void Clear() {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        // The nested object is cleared in place, not replaced, so it stays non-null after
        // construction.
        m_oItemTypeDBData.Clear();
    }

    public override CData CreateData() {
        return new ItemReqRes();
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

        stream.Marshal(m_eErrCode);
        // Written through the IOctetsStream interface rather than the cast stream; the nested
        // object must already exist because it is passed without ref.
        os.Marshal(m_oItemTypeDBData);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_eErrCode);
        os.UnMarshal(m_oItemTypeDBData);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder stream = (CStringBuilder)sb;

        stream.Marshal("ItemReqRes{");
        stream.Marshal("m_eErrCode = ");
        stream.Marshal(m_eErrCode.ToString());
        stream.Marshal(", m_oItemTypeDBData = ");
        stream.Marshal(m_oItemTypeDBData);
        stream.Marshal("}");

        return sb;
    }
}
