/*
 * A record with no fields, so it writes nothing to the stream and reads nothing from it. Clone
 * therefore returns a fresh, empty instance.
 */
using OBBENOR;

public class GetCrazyOpenBoxInfoArg : CData {
    public GetCrazyOpenBoxInfoArg() {
    }
    
    public override void Clear()
    {
    }
    
    public override CData CreateData()
    {
        return new GetCrazyOpenBoxInfoArg();
    }
    
    public override CData Clone()
    {
        COctetsStream tmpStream = new COctetsStream();
        CData copy = CreateData();
        ((IOctetsStream)tmpStream).Marshal(this);
        ((IOctetsStream)tmpStream).UnMarshal(copy);
        return copy;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast result is unused, but it still throws InvalidCastException when the stream is
        // not a COctetsStream.
        COctetsStream octetsStream = (COctetsStream)os;
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // The text form is just the type name in braces, because there are no fields to list.
        CStringBuilder stringBuilder = (CStringBuilder)sb;
        ((IStringBuilder)stringBuilder).Marshal("GetCrazyOpenBoxInfoArg{");
        ((IStringBuilder)stringBuilder).Marshal("}");
        return sb;
    }
    
}
