// Part of the game-server stand-in: a stored weapon's decompose, which gives back whole what the rows that priced its
// levels, stars, breakthroughs and godcasts took (as GameServer.Hero.cs's weapon answers pay them):
//   RpcC2GReq_WeaponCalcDecompose  the gold and items a decompose gives back: item/WeaponLevel.txt's rows below the
//                          weapon's level, item/WeaponCompound.txt's of its stars past 1, item/WeaponBreakThrough.txt's
//                          below its breakthrough star and item/godcastlevel.txt's below its godcast level
//                          (ECRC_WEAPON_NO_WEAPON for a weapon not stored)
//   RpcC2GReq_WeaponDecompose      the same given for global.txt's WeaponDecomposeYuanBaoCount (ECRC_NOT_ENOUGH_YUANBAO),
//                          the weapon back at level 1, star 1, godcast level 1 and its first breakthrough star, as the
//                          client's reply handler sets its own
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        private void AnswerWeaponDecompose(uint dwTcpLinkID, AccountInfo oAccount, CData roArg, CData roRes)
        {
            bool bPreview = m_dwCurRpcID == RpcC2GReq_WeaponCalcDecompose.PROTOCOL_TYPE;
            if (!bPreview && m_dwCurRpcID != RpcC2GReq_WeaponDecompose.PROTOCOL_TYPE)
            {
                return;
            }
            WeaponInfo oWeapon;
            oAccount.m_oAccountSummary.m_oWeaponStore.TryGetValue(((WeaponIDArg)roArg).m_dwWeaponID, out oWeapon);
            SortedDictionary<uint, uint> oItems = new SortedDictionary<uint, uint>();
            long llGold = oWeapon == null ? 0 : WeaponRefund(oWeapon, oItems);
            ECliRetCode eResult = oWeapon == null ? ECliRetCode.ECRC_WEAPON_NO_WEAPON : ECliRetCode.ECRC_SUCCESS;
            if (bPreview)
            {
                WeaponCalcDecomposeRes oRes = (WeaponCalcDecomposeRes)roRes;
                oRes.m_eResult = eResult;
                oRes.m_llGold = llGold;
                foreach (KeyValuePair<uint, uint> kv in oItems)
                {
                    oRes.m_oItems[kv.Key] = (ushort)kv.Value;
                }
                return;
            }
            if (eResult == ECliRetCode.ECRC_SUCCESS)
            {
                eResult = PayYuanBao(dwTcpLinkID, oAccount, m_oTableMgr.GlobalTable.GetGlobalCfg(1).m_dwWeaponDecomposeYuanBaoCount);
            }
            ((WeaponResultRes)roRes).m_eResult = eResult;
            if (eResult != ECliRetCode.ECRC_SUCCESS)
            {
                return;
            }
            if (llGold > 0)
            {
                GainGold(dwTcpLinkID, oAccount, (int)llGold);
            }
            if (oItems.Count > 0)
            {
                ChangeItems(dwTcpLinkID, oAccount, oItems, true);
            }
            oWeapon.m_wLevel = 1;
            oWeapon.m_wStarCount = 1;
            oWeapon.m_oGodcastInfo.m_dwLevel = 1;
            ushort wFirst = NextBreakThroughStar(oWeapon.m_dwID, 0);
            oWeapon.m_wBreakThroughStar = wFirst == 0 ? oWeapon.m_wBreakThroughStar : wFirst;
        }

        // The gold (returned) and items (added to oItems) the weapon's levels, stars past 1, breakthroughs and godcast
        // levels were paid with.
        private long WeaponRefund(WeaponInfo oWeapon, SortedDictionary<uint, uint> oItems)
        {
            Action<uint, uint> fAdd = (dwItemID, dwCount) => oItems[dwItemID] = (oItems.TryGetValue(dwItemID, out uint dwHeld) ? dwHeld : 0) + dwCount;
            long llGold = 0;
            for (ushort wLevel = 1; wLevel < oWeapon.m_wLevel; wLevel++)
            {
                WeaponLevelCfg oLevel = m_oTableMgr.WeaponLevelTable.GetWeaponLevelCfg(wLevel);
                llGold += oLevel == null ? 0 : oLevel.m_nGold;
                oLevel?.m_oCompoundItem.ForEach(i => fAdd(i.m_dwItemID, i.m_wItemDelta));
            }
            var oPaid = StarCompoundRows("Tables/item/WeaponCompound.txt", oWeapon.m_dwID).Where(r => r.wStar > 1 && r.wStar <= oWeapon.m_wStarCount)
                .Concat(StarCompoundRows("Tables/item/WeaponBreakThrough.txt", oWeapon.m_dwID).Where(r => r.wStar < oWeapon.m_wBreakThroughStar));
            foreach (var oRow in oPaid)
            {
                llGold += oRow.nGold;
                if (oRow.dwItemID != 0)
                {
                    fAdd(oRow.dwItemID, oRow.wItemDelta);
                }
            }
            for (uint dwLevel = 1; dwLevel < oWeapon.m_oGodcastInfo.m_dwLevel; dwLevel++)
            {
                SortedDictionary<uint, uint> oLevelItems;
                GodcastLevelCost oCost = GodcastCost(dwLevel, out oLevelItems);
                llGold += oCost == null ? 0 : oCost.m_dwCostGold;
                foreach (KeyValuePair<uint, uint> kv in oLevelItems)
                {
                    fAdd(kv.Key, kv.Value);
                }
            }
            return llGold;
        }
    }
}
