/*
 * Serializes an empty record. Marshal and UnMarshal write and read nothing, so Clone returns a
 * fresh instance and MarshalString yields just Top3RankArg{}.
 */
using OBBENOR;

public class Top3RankArg : CData
{

    public Top3RankArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new Top3RankArg();
    }

    public override CData Clone()
    {
        CData oKey = CreateData();
        COctetsStream oTmpData = new COctetsStream();
        oTmpData.Marshal(this);
        oTmpData.UnMarshal(oKey);
        return oKey;
    }

    /// <summary>
    /// Leaves the stream untouched, so marshalling an instance adds no bytes, and UnMarshal
    /// likewise consumes none.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("Top3RankArg{");
        o.Marshal("}");
        return sb;
    }
}
