/*
 * An empty guild-dismissal request: it has no fields, its Marshal and UnMarshal add nothing to the
 * stream, and Clone only returns a new instance.
 */
using OBBENOR;

public class DismissGuildArg : CData
{
    public DismissGuildArg()
    {
    }
    public override void Clear()
    {
    }
    public override CData CreateData(){ return new DismissGuildArg(); }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        return os_;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        return os_;
    }
    /// <summary>
    /// Produces just DismissGuildArg{}, since there are no fields to list.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("DismissGuildArg{");
        sb.Marshal("}");
        return sb_;
    }
}
