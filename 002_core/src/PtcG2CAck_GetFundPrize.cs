/*
 * Carries the server's answer to a fund-prize request, a result code and a level, and updates the
 * client when it is processed. Both fields are serialized in a fixed order, and Clone copies an
 * instance through a stream round trip. On processing, only a successful result records the level
 * on the account and refreshes the growth-play notice. Any other result leaves client state
 * untouched.
 */
using System.Diagnostics;
using OBBENOR;
public class PtcG2CAck_GetFundPrize : CProtocol
{
  public const uint PROTOCOL_TYPE = 563u;
  public ECliRetCode m_eResult;
  public ushort m_wLevel;

  public PtcG2CAck_GetFundPrize() : base(PROTOCOL_TYPE)
  {
    m_eResult = ECliRetCode.ECRC_SUCCESS;
    m_wLevel = 0;
  }

  public override string GetName() { return "PtcG2CAck_GetFundPrize"; }
  public override ushort GetProfileLevel() { return 0; }
  public override void Clear()
  {
    m_eResult = ECliRetCode.ECRC_SUCCESS;
    m_wLevel = 0;
  }

  public override bool IsCanCache()
  {
    return true;
  }

  public override CData CreateData()
  {
    return new PtcG2CAck_GetFundPrize();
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
    // Result code first, then the ushort level; UnMarshal reads in the same order.
    oStream.Marshal(m_eResult);
    ((IOctetsStream)oStream).Marshal(m_wLevel);

    return os;
  }

  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    COctetsStream oStream = (COctetsStream)os;
    oStream.UnMarshal(ref m_eResult);
    ((IOctetsStream)oStream).UnMarshal(ref m_wLevel);

    return os;
  }

  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder os = (CStringBuilder)sb;
    ((IStringBuilder)os).Marshal("PtcG2CAck_GetFundPrize{");
    ((IStringBuilder)os).Marshal("m_eResult = ");
    ((IStringBuilder)os).Marshal(m_eResult.ToString());
    ((IStringBuilder)os).Marshal(", m_wLevel = ");
    ((IStringBuilder)os).Marshal(m_wLevel);
    ((IStringBuilder)os).Marshal("}");

    return sb;
  }

  public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
  {
    GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
    // Any code other than ECRC_SUCCESS skips both calls below, so a failed claim changes nothing
    // on the client.
    if (m_eResult == ECliRetCode.ECRC_SUCCESS)
    {
        pCore.Account.OnGetFundPrize(m_wLevel);
        // Runs after OnGetFundPrize, so the notice refresh comes after the account change.
        pCore.NoticeProcessor.UpdateGrowthPlayNotice();
    }
  }
}
