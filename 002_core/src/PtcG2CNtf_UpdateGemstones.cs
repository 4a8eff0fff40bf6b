/*
 * Applies a gemstone push from the server to the local account summary. Process walks the received
 * list and writes each gemstone into the summary's m_oGemstones dictionary, keyed by m_dwGUID. An
 * existing entry is replaced and a new GUID is added. Marshal and UnMarshal carry only the list,
 * and Clone round-trips through a scratch stream.
 */
using System.Collections.Generic;
using OBBENOR;

using core;
using GameCore;

public class PtcG2CNtf_UpdateGemstones : CProtocol
{
    public const uint PROTOCOL_TYPE = 1339;

    // 一次性下发全部数据
    public List<GemstoneData> m_oGemstones;


    // Ntf消息处理
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore oCore = (CCore)pNetworkCallBack;
        GemstoneData oGemstoneData;
        // This is an upsert by GUID: gemstones absent from this list stay in the dictionary. If
        // the list holds the same GUID twice, the later entry wins; two entries with GUID 5 leave
        // the second one stored.
        foreach (GemstoneData oData in m_oGemstones)
        {
            // The out value is not read; only whether the key exists chooses between indexer
            // assignment and Add.
            oGemstoneData = null;
            if (oCore.Account.AccountInfo.m_oAccountSummary.m_oGemstones.TryGetValue(oData.m_dwGUID, out oGemstoneData))
            {
                // Stores the received object itself, not a copy.
                oCore.Account.AccountInfo.m_oAccountSummary.m_oGemstones[oData.m_dwGUID] = oData;
            }
            else
            {
                oCore.Account.AccountInfo.m_oAccountSummary.m_oGemstones.Add(oData.m_dwGUID, oData);
            }
        }
    }

    public PtcG2CNtf_UpdateGemstones()
        : base(PROTOCOL_TYPE)
    {
        m_oGemstones = new List<GemstoneData>();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_UpdateGemstones";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_oGemstones.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateGemstones();
    }

    public override CData Clone()
    {
        IOctetsStream oTmp = new COctetsStream();
        CData oClone = CreateData();

        oTmp.Marshal(this);
        oTmp.UnMarshal(oClone);
        return oClone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_oGemstones);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(m_oGemstones);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        sb.Marshal("PtcG2CNtf_UpdateGemstones{");
        sb.Marshal("m_oGemstones = "); oos.Marshal(m_oGemstones);
        sb.Marshal("}");
        return sb;
    }
}
