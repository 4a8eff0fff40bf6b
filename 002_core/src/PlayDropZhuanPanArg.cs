/*
 * An empty request record: it has no fields, so Marshal and UnMarshal move no bytes, and Clone
 * just yields a new empty instance.
 */
using OBBENOR;
public class PlayDropZhuanPanArg : CData {    // Members.
    public PlayDropZhuanPanArg() {
    }

    public override void Clear() {
    }

    public override CData CreateData() {
        return new PlayDropZhuanPanArg();
    }

    public override CData Clone() {
        var os = new COctetsStream();
        var value = CreateData();
        os.Marshal(this);
        os.UnMarshal(value);
        return value;
    }

    public override IOctetsStream Marshal(IOctetsStream os_) {
        // Nothing is written, yet this cast still runs, so a stream argument that is not a
        // COctetsStream throws.
        var os = (COctetsStream)os_;
        return os_;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_) {
        var os = (COctetsStream)os_;
        return os_;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb_) {
        var sb = (CStringBuilder)(sb_);
        sb.Marshal("PlayDropZhuanPanArg{");
        sb.Marshal("}");
        return sb_;
    }
};
