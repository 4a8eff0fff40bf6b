/*
 * Represents a request with no payload: Marshal and UnMarshal read and write nothing, so its
 * encoded form is empty and Clone yields a new blank instance.
 */
using OBBENOR;

public class GetEliteMatchQualifiersArg : CData
{
    public GetEliteMatchQualifiersArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetEliteMatchQualifiersArg();
    }

    public override CData Clone()
    {
        COctetsStream tmp_os = new COctetsStream();
        CData tmp_data = CreateData();
        tmp_os.Marshal(this);
        tmp_os.UnMarshal(tmp_data);
        return tmp_data;
    }

    /// <summary>
    /// The cast is still made, so passing an IOctetsStream that is not a COctetsStream throws
    /// InvalidCastException even though no data is written.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tmp_sb = (CStringBuilder)sb;
        tmp_sb.Marshal("GetEliteMatchQualifiersArg{");
        tmp_sb.Marshal("}");
        return sb;
    }
}
