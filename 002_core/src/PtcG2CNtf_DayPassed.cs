/*
 * Resets daily account state when the server signals a day change; the message carries no payload.
 * Process clears the HP, revive count and hero attribute collections of the guild boss and guild
 * war hero lists, and the elite match hero info. It then zeroes the camp boss bought-revive count
 * and raises the camp boss revive count to the daily free amount from global camp config 1.
 * Marshal and UnMarshal move no bytes, and GetProfileLevel returns 3, where every other message
 * here returns 0.
 */
using System;
using GameCore;
using OBBENOR;

/// <summary>
///     <see cref="CParseProtocol::CreateProtocol" />
///     Version:            0.0.3.1
///     日常切换通知
/// </summary>
public class PtcG2CNtf_DayPassed : CProtocol
{
    public const uint PROTOCOL_TYPE = 989;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {

        CCore pCore = (CCore)pNetworkCallBack;

        // Each collection is cleared in full rather than entry by entry, so the new day starts
        // with no stored HP, revive or attribute data for these lists.
        pCore.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oHP.Clear();
        pCore.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oReviveCount.Clear();
        pCore.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oHeroAttributes.Clear();

        pCore.Account.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList.m_oHP.Clear();
        pCore.Account.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList.m_oReviveCount.Clear();
        pCore.Account.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList.m_oHeroAttributes.Clear();

        pCore.Account.AccountInfo.m_oAccountMainData.m_oEliteMatchHeroList.m_oHeroInfo.Clear();

        //全局阵营清理
        pCore.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_dwBuyReviveCount = 0;

        uint dwFreeReviceCount = pCore.TableMgr.GlobalCampTable.GetGlobalCampCfg(1).m_dwDailyFreeReviveTimes;

        // The count is only raised, never lowered: with 3 free revives, a count of 1 becomes 3,
        // while a count of 5 stays 5.
        if (pCore.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_dwReviveCount < dwFreeReviceCount)
        {
            pCore.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_dwReviveCount = dwFreeReviceCount;
        }
    }

    public PtcG2CNtf_DayPassed()
        : base(PROTOCOL_TYPE)
    {
        Clear();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_DayPassed";
    }

    public override void Clear()
    {

    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_DayPassed();
    }

    public override CData Clone()
    {
        COctetsStream copyOs = new COctetsStream();

        CData clone = CreateData();

        copyOs.Marshal(this);

        copyOs.UnMarshal(clone);

        return clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        // There are no fields, so nothing is written; Clone still returns a new, empty instance.
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("PtcG2CNtf_DayPassed{");
        _sb_.Marshal("}");
        return sb;
    }

    public override ushort GetProfileLevel()
    {
        return 3;
    }
}
