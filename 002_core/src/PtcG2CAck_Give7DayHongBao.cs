/*
 * Carries the reply to a seven-day red-packet grant, an error code and a start time, and writes it
 * into the account's main data. The fields are serialized in a fixed order, and Clone copies
 * through a stream round trip. Process sets the given flag only on success but stores the start
 * time in every case. As a result, a failed reply still overwrites the stored time.
 */
using System.Diagnostics;
using OBBENOR;
public class PtcG2CAck_Give7DayHongBao : CProtocol
{
  public const uint PROTOCOL_TYPE = 793u;
  public ECliRetCode m_eErrCode;
  public uint m_dwStartTime;

  public PtcG2CAck_Give7DayHongBao() : base(PROTOCOL_TYPE)
  {
    m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    m_dwStartTime = 0;
  }

  public override string GetName() { return "PtcG2CAck_Give7DayHongBao"; }
  public override ushort GetProfileLevel() { return 0; }
  public override void Clear()
  {
    m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    m_dwStartTime = 0;
  }

  public override bool IsCanCache()
  {
    return true;
  }

  public override CData CreateData()
  {
    return new PtcG2CAck_Give7DayHongBao();
  }

  public override CData Clone()
  {
    COctetsStream oStream = new COctetsStream();
    CData ret = CreateData();

    ((IOctetsStream)oStream).Marshal((CData)this);
    ((IOctetsStream)oStream).UnMarshal(ret);

    return ret;
  }

  public override IOctetsStream Marshal(IOctetsStream os)
  {
    COctetsStream oStream = (COctetsStream)os;
    // Error code first, then the uint start time; UnMarshal mirrors this order.
    oStream.Marshal(m_eErrCode);
    ((IOctetsStream)oStream).Marshal(m_dwStartTime);

    return os;
  }

  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    COctetsStream oStream = (COctetsStream)os;
    oStream.UnMarshal(ref m_eErrCode);
    ((IOctetsStream)oStream).UnMarshal(ref m_dwStartTime);

    return os;
  }

  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder os = (CStringBuilder)sb;
    ((IStringBuilder)os).Marshal("PtcG2CAck_Give7DayHongBao{");
    ((IStringBuilder)os).Marshal("m_eErrCode = ");
    ((IStringBuilder)os).Marshal(m_eErrCode.ToString());
    ((IStringBuilder)os).Marshal(", m_dwStartTime = ");
    ((IStringBuilder)os).Marshal(m_dwStartTime);
    ((IStringBuilder)os).Marshal("}");

    return sb;
  }

  public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
  {
    GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;

    // Only ECRC_SUCCESS sets the flag; a failure leaves its previous value in place.
    if (m_eErrCode == ECliRetCode.ECRC_SUCCESS)
    {
        pCore.Account.AccountInfo.m_oAccountMainData.m_bHasGive7DayHongBao = true;
    }

    // This sits outside the success check, so the time is copied even on failure, and a start time
    // of 0 clears the stored value.
    pCore.Account.AccountInfo.m_oAccountMainData.m_dwGive7DayHongBaoTime = m_dwStartTime;
  }

}
