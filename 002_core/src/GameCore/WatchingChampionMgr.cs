/*
 * Sends flower, flight and battle-info requests for champion watching, and works out support buff
 * tiers from the elite buff table. The tier methods walk that table in its own enumeration order.
 * Each stops at the first entry whose support threshold is above the team's support degree.
 */
using System.Linq;

namespace GameCore
{
    public class WatchingChampionMgr
    {
        public CCore m_pCore;

        public WatchingSimpleInfo m_pInfo;

        ushort m_FlowerSupport;
        ushort m_FlightSupport;

        public WatchingChampionMgr(CCore pCore)
        {
            m_pCore = pCore;
            m_pInfo = new WatchingSimpleInfo();
            // Both support values come from global config row 1 and are read once, at
            // construction.
            m_FlowerSupport = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_wEliteFlowerSupport;
            m_FlightSupport = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_wEliteFlightSupport;
            
        }

        public void BuyFlower(ulong BeSupporter)
        {
            PtcC2GReq_BuyFlower ptc = new PtcC2GReq_BuyFlower();
            ptc.m_qwBeSupporter = BeSupporter;
            m_pCore.SendProtocol(ptc);
        }

        public void BuyFlight(ulong BeSupporter, uint dwCost)
        {
            PtcC2GReq_BuyFlight ptc = new PtcC2GReq_BuyFlight();
            ptc.m_qwBeSupporter = BeSupporter;
            ptc.m_dwCost        = dwCost;
            m_pCore.SendProtocol(ptc);
        }

        /// <summary>
        /// 获取战报
        /// </summary>
        public void GetBattleInfo()
        {
            PtcC2GReq_WatchingChampionInfo ptc = new PtcC2GReq_WatchingChampionInfo();
            m_pCore.SendProtocol(ptc);
        }

        public uint GetSupportDegree(uint dwTeamID)
        {
            return 0;
        }

        /// <summary>
        /// 即将达到的支持度buff
        /// </summary>
        /// <param name="dwTeamID"></param>
        /// <returns></returns>
        public ushort GetNextSupportBuff(uint dwTeamID)
        {
            // This returns 0 when the table is empty or the support is not below any threshold.
            // With thresholds 10, 30, 60 and support 25, the second entry's ID is returned.
            ushort buffID = 0;
            //得到现有支持度
            uint dwSupport = GetSupportDegree(dwTeamID);
            
            var buffTable = m_pCore.TableMgr.EliteBuffTable.GetAllEliteBuff();
            foreach (var buff in buffTable)
            {
                if (dwSupport < buff.Value.m_wSupport)
                {
                    buffID = buff.Value.m_wID;
                    break;
                }
            }

            return buffID;
        }

        /// <summary>
        /// Returns the tier buff ID and reports progress inside that tier. With thresholds 10, 30,
        /// 60 and support 25: the first entry sets lastSupport to 10, the second stops with
        /// curSupport 15 and totalSupport 20.
        /// </summary>
        public ushort GetCurrentSupportBuffID(uint dwTeamID, out int curSupport, out int totalSupport)
        {
            ushort buffID = 0;
            ushort lastSupport = 0;
            curSupport = 0;
            totalSupport = 100;
            //得到现有支持度
            uint dwSupport = GetSupportDegree(dwTeamID);
            
            var buffTable = m_pCore.TableMgr.EliteBuffTable.GetAllEliteBuff();
            foreach (var buff in buffTable)
            {
                buffID = buff.Value.m_wID;
                if (dwSupport < buff.Value.m_wSupport)
                {
                    // dwSupport is at least lastSupport here, because the earlier entry that set
                    // lastSupport did not stop the loop.
                    curSupport = (int)(dwSupport - lastSupport);
                    totalSupport = (buff.Value.m_wSupport - lastSupport);
                    break;
                }
                lastSupport = buff.Value.m_wSupport;
            }

            // If the loop ends on the last entry, whether it stopped there or ran out,
            // totalSupport becomes 0 to mark the top tier. The default of 100 only survives when
            // the loop stopped before the last entry.
            ushort LastID = buffTable.Last().Value.m_wID;
            if (buffID == LastID)
            {
                totalSupport = 0;
            }
            return buffID;
        }

        public ushort GetMaxSupportBuffID()
        {
            ushort buffID = 0;

            var buffTable = m_pCore.TableMgr.EliteBuffTable.GetAllEliteBuff();

            if (buffTable.Count > 0)
            {
                // The highest tier is taken to be the last entry in enumeration order. An empty
                // table gives 0.
                buffID = buffTable.Last().Value.m_wID;
            }

            return buffID;
        }
    }

    public class IDandNumber
    {
        public ulong id;
        public uint val;
    }
}
