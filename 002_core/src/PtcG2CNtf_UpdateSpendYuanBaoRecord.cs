/*
 * Merges the server's latest YuanBao spending record into the account's list of spend records.
 * Process compares the incoming record only with the last list element. An incoming record with a
 * later time than that element is appended. Any other incoming record only rewrites the count on
 * the last element.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateSpendYuanBaoRecord : CProtocol
{
    public const uint PROTOCOL_TYPE = 784;
    public SpendYuanBaoRecord m_oLastSpendYuanBaoRecord;
    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        // With an empty list there is nothing to compare against, so the record is added as is and
        // the method returns early.
        if (pCore.Account.AccountInfo.m_oAccountMainData.m_oVecSpendYuanBaoRecord.Count == 0)
        {
            pCore.Account.AccountInfo.m_oAccountMainData.m_oVecSpendYuanBaoRecord.Add(m_oLastSpendYuanBaoRecord);
            return;
        }

        SpendYuanBaoRecord oLastSpendYuanBaoRecord = pCore.Account.AccountInfo.m_oAccountMainData.m_oVecSpendYuanBaoRecord[pCore.Account.AccountInfo.m_oAccountMainData.m_oVecSpendYuanBaoRecord.Count - 1];
        // Example: the last stored record has time 100 and count 5. An incoming record with time
        // 100 and count 8 sets the count to 8 and the list keeps one record. One with time 101
        // appends a second record. One with time 90 also sets the count on the time-100 record,
        // while the stored time stays 100.
        if (m_oLastSpendYuanBaoRecord.m_dwTime <= oLastSpendYuanBaoRecord.m_dwTime)
        {
            oLastSpendYuanBaoRecord.m_dwCount = m_oLastSpendYuanBaoRecord.m_dwCount;
        }
        else
        {
            // The added element is this protocol's own record object, so the list and this message
            // share it.
            pCore.Account.AccountInfo.m_oAccountMainData.m_oVecSpendYuanBaoRecord.Add(m_oLastSpendYuanBaoRecord);
        }
    }
    public PtcG2CNtf_UpdateSpendYuanBaoRecord()
        : base(PROTOCOL_TYPE)
    {
        m_oLastSpendYuanBaoRecord = new SpendYuanBaoRecord();
    }
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateSpendYuanBaoRecord";
    }
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override void Clear()
    {
        m_oLastSpendYuanBaoRecord.Clear();
    }
    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateSpendYuanBaoRecord();
    }
    public override CData Clone()
    {
        IOctetsStream os = new COctetsStream();
        os.Marshal(this);
        CData oData = CreateData();
        os.UnMarshal(oData);

        return oData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_oLastSpendYuanBaoRecord);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(m_oLastSpendYuanBaoRecord);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("PtcG2CNtf_UpdateSpendYuanBaoRecord{");
        osb.Marshal("m_oLastSpendYuanBaoRecord = ");
        osb.Marshal(m_oLastSpendYuanBaoRecord);
        osb.Marshal("}");

        return sb;
    }
}
