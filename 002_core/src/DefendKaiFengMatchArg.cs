/*
 * An empty request with no fields: Marshal and UnMarshal add nothing of their own, so Clone simply
 * yields a new instance. MarshalString writes only the type name and braces.
 */
using OBBENOR;

public class DefendKaiFengMatchArg : CData
{
    public DefendKaiFengMatchArg()
    {
    }
    public override void Clear()
    {
    }
    public override CData CreateData(){ return new DefendKaiFengMatchArg(); }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    /// <summary>
    /// The cast still runs, so passing an IOctetsStream that is not a COctetsStream throws, even
    /// though nothing is written.
    /// </summary>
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
    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("DefendKaiFengMatchArg{");
        sb.Marshal("}");
        return sb_;
    }
}
