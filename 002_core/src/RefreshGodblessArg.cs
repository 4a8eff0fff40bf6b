/// <summary>
/// An argument type with no fields that derives from OBBENOR.CData rather than CProtocol and has no
/// protocol type number. Marshal and UnMarshal leave the stream untouched and Clear does nothing,
/// so Clone yields a fresh empty instance.
/// </summary>
public class RefreshGodblessArg : OBBENOR.CData {
    public RefreshGodblessArg() {
    }
    public override void Clear() {
    }
    public override OBBENOR.CData CreateData() { return new RefreshGodblessArg(); }
    public override OBBENOR.CData Clone() {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData rhs = CreateData();
        os.Marshal(this);
        os.UnMarshal(rhs);
        return rhs;
    }
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        return os;
    }
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        return os;
    }
    /// <summary>
    /// The text output is always RefreshGodblessArg{}.
    /// </summary>
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("RefreshGodblessArg{");
        _sb_.Marshal("}");

        return sb;
    }
};
