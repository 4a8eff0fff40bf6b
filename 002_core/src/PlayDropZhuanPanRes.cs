/*
 * Response record holding a result code and a drop ID, serialized in that order; the constructor
 * and Clear both reset the code to ECRC_SUCCESS and the ID to 0.
 */
using OBBENOR;
public class PlayDropZhuanPanRes : CData {
    // Attributes.
    public ECliRetCode m_eResult;
    public uint m_dwDropID; // 掉落到道具模块抽卡，返回显示动画需要的掉落ID

    // Members.
    public PlayDropZhuanPanRes() {
        // The default is the success code, so a fresh or cleared instance reads as successful
        // until a real result is assigned or decoded.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwDropID = 0;
    }

    public override void Clear() {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwDropID = 0;
    }

    public override CData CreateData() {
        return new PlayDropZhuanPanRes();
    }

    public override CData Clone() {
        var os = new COctetsStream();
        var value = CreateData();
        os.Marshal(this);
        os.UnMarshal(value);
        return value;
    }

    public override IOctetsStream Marshal(IOctetsStream os_) {
        var os = (COctetsStream)os_;
        os.Marshal(m_eResult);
        os.Marshal(m_dwDropID);
        return os_;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_) {
        var os = (COctetsStream)os_;
        os.UnMarshal(ref m_eResult);
        os.UnMarshal(ref m_dwDropID);
        return os_;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb_) {
        var sb = (CStringBuilder)(sb_);
        sb.Marshal("PlayDropZhuanPanRes{");
        sb.Marshal("m_eResult = ");
        // Enum ToString gives the member name, or the number if the value matches no defined
        // member.
        sb.Marshal(m_eResult.ToString());
        sb.Marshal(", m_dwDropID = ");
        sb.Marshal(m_dwDropID);
        sb.Marshal("}");
        return sb_;
    }
};
