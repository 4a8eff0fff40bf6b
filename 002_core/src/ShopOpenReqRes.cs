/*
 * Pairs a return code with the shop's goods state, a nested ShopTypeDBData, and marshals them in
 * that order, with the nested record writing its own fields in place.
 */
using OBBENOR;

public class ShopOpenReqRes : CData
{
    public ECliRetCode m_eErrCode;
    public ShopTypeDBData m_oGoodsToSell;

    public ShopOpenReqRes()
    {
        // A fresh or cleared response reports success, so a caller that never sets the code sends
        // ECRC_SUCCESS.
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_oGoodsToSell = new ShopTypeDBData();
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        // The nested record is cleared in place rather than replaced, which keeps the instance
        // that UnMarshal later fills.
        m_oGoodsToSell.Clear();
    }

    public override CData CreateData()
    {
        return new ShopOpenReqRes();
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
        _os.Marshal(m_eErrCode);
        _os.Marshal(m_oGoodsToSell);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_eErrCode);
        _os.UnMarshal(m_oGoodsToSell);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb = (CStringBuilder)sb;
        _sb.Marshal("ShopOpenReqRes{");
        _sb.Marshal("m_eErrCode = ");
        _sb.Marshal(m_eErrCode.ToString());
        _sb.Marshal(", m_oGoodsToSell = ");
        _sb.Marshal(m_oGoodsToSell);
        _sb.Marshal("}");
        return sb;
    }
}
