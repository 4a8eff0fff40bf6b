/*
 * Carries one shop type ID as a request argument, serialized as a single ushort. Clone copies it
 * by marshalling into a new stream and reading back into a fresh instance.
 */
using OBBENOR;

public class ShopOpenReqArg : CData
{
    public ushort m_wShopTypeID;

    public ShopOpenReqArg()
    {
        m_wShopTypeID = 0;
    }

    public override void Clear()
    {
        m_wShopTypeID = 0;
    }

    public override CData CreateData()
    {
        return new ShopOpenReqArg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        // The stream holds only this one ushort, so an ID of zero, the value after construction or
        // Clear, is sent unchanged.
        _os.Marshal(m_wShopTypeID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_wShopTypeID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb = (CStringBuilder)sb;
        _sb.Marshal("ShopOpenReqArg{");
        _sb.Marshal("m_wShopTypeID = ");
        _sb.Marshal(m_wShopTypeID);
        _sb.Marshal("}");
        return sb;
    }
}
