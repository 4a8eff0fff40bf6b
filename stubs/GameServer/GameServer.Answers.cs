// Part of the game-server stand-in (CGameServer): its answers to the client's request protocols, made from what the
// client sends.
//   PtcC2XReq_Foo          (where no other handler answers) answered with the protocol of the same name the client
//                          receives: Ptc?2CAck_Foo (from X where two servers send one), else PtcX2CNtf_Foo; its
//                          ECliRetCode fields say success and the fields the request also carries are echoed back (so
//                          PtcC2RReq_Logout gets PtcR2CNtf_Logout and PtcC2MReq_Chat comes back as PtcM2CNtf_Chat with
//                          its channel, text and voice, from the account that sent it)
//   PtcC2RReq_Login        with no user identity refused (ECRC_NAME_CAN_NOT_BE_EMPTY)
//   hero RPCs              a hero's level, star, skill level or equipment level up by one on the account the link
//                          logged in to, answered in the RPC's result, and the hero sent back in PtcG2CNtf_UpdateHero
using System.Collections.Generic;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        // Registered after the server's other handlers.
        private void RegisterAnswers(CServerProtocolCfgMgr oCfgMgr)
        {
            SortedDictionary<uint, CProtocol> oTemplates = oCfgMgr.GetAllProtocolTemplate();
            Dictionary<string, uint> oMapSendID = new Dictionary<string, uint>();
            // The ids name RPCs too.
            foreach (uint dwID in oCfgMgr.GetSendProtocolInfo())
            {
                if (oTemplates.ContainsKey(dwID))
                {
                    oMapSendID[oTemplates[dwID].GetName()] = dwID;
                }
            }
            foreach (uint dwID in oCfgMgr.GetRecvProtocolInfo())
            {
                string strName = oTemplates.ContainsKey(dwID) ? oTemplates[dwID].GetName() : "";
                int nReq = strName.IndexOf("Req_");
                if (!strName.StartsWith("PtcC2") || nReq < 0 || oCfgMgr.GetProtocolHandlerDelegate(dwID) != null)
                {
                    continue;
                }
                string strServer = strName.Substring(5, nReq - 5);
                string strFoo = strName.Substring(nReq + 4);
                uint dwAnswerID;
                if (oMapSendID.TryGetValue("Ptc" + strServer + "2CAck_" + strFoo, out dwAnswerID)
                    || FindAck(oMapSendID, strFoo, out dwAnswerID)
                    || oMapSendID.TryGetValue("Ptc" + strServer + "2CNtf_" + strFoo, out dwAnswerID))
                {
                    CProtocol oAnswerTemplate = oTemplates[dwAnswerID];
                    oCfgMgr.AddProtocolHandlerDelegate(dwID, (id, p, r) => Answer((CData)p, (CProtocol)oAnswerTemplate.CreateData()));
                }
            }
        }

        // The one Ptc?2CAck_Foo, whichever server sends it.
        private static bool FindAck(Dictionary<string, uint> oMapSendID, string strFoo, out uint dwAnswerID)
        {
            dwAnswerID = 0;
            int nCount = 0;
            foreach (KeyValuePair<string, uint> kv in oMapSendID)
            {
                if (kv.Key.EndsWith("2CAck_" + strFoo) && kv.Key.Length == strFoo.Length + 10)
                {
                    dwAnswerID = kv.Value;
                    nCount++;
                }
            }
            return nCount == 1;
        }

        private void Answer(CData oRequest, CProtocol oAnswer)
        {
            CEchoRpc.Echo(oRequest, oAnswer);
            PtcM2CNtf_Chat oChat = oAnswer as PtcM2CNtf_Chat;
            AccountInfo oAccount;
            if (oChat != null && m_oMapAccountInfo.TryGetValue(CurAccountID(), out oAccount))
            {
                oChat.m_qwSourceID = oAccount.m_qwAccountID;
                oChat.m_strSourceName = oAccount.m_oAccountSummary.m_oAccountSummaryInfo.m_strName;
                oChat.m_dwTime = CSecTime.GetCurTime().GetTimeSec();
            }
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oAnswer, 0, true);
            Log("{0} answered with {1} on link {2}", ((CProtocol)oRequest).GetName(), oAnswer.GetName(), m_dwCurTcpLinkID);
        }

        // A login that names no user is refused.
        private void RefuseLogin()
        {
            PtcR2CAck_Login oAck = new PtcR2CAck_Login();
            oAck.m_oLoginRes.m_eCliRetCode = ECliRetCode.ECRC_NAME_CAN_NOT_BE_EMPTY;
            m_pNetServerProcessor.Send(m_dwCurTcpLinkID, oAck, 0, true);
            Log("login with no user identity refused");
        }

        // After an RPC is answered: a reply that changes a hero changes the held one and sends it back.
        public void ChangeHero(uint dwTcpLinkID, CData roArg, CData roRes)
        {
            AccountInfo oAccount;
            if (!m_oMapAccountInfo.TryGetValue(CurAccountID(), out oAccount))
            {
                return;
            }
            SortedDictionary<uint, HeroInfo> oHeroes = oAccount.m_oAccountSummary.m_oHeroList;
            HeroInfo oHero = null;
            switch (roArg)
            {
                case HeroLevelupReqArg oArg:
                    if (oHeroes.TryGetValue(oArg.m_dwRoleID, out oHero))
                    {
                        oHero.m_wLevel++;
                    }
                    break;
                case HeroEvolutionReqArg oArg:
                    if (oHeroes.TryGetValue(oArg.m_dwRoleID, out oHero))
                    {
                        ((HeroEvolutionReqRes)roRes).m_wStarLevel = ++oHero.m_wStarLevel;
                    }
                    break;
                case SkillLevelupReqArg oArg:
                    if (oHeroes.TryGetValue(oArg.m_dwRoleID, out oHero))
                    {
                        SkillInfo oSkill = oHero.m_oSkillLevel.Find(s => s.m_wSkillGroupID == oArg.m_wSkillGroupID);
                        if (oSkill == null)
                        {
                            oHero = null;
                            break;
                        }
                        ((SkillLevelupReqRes)roRes).m_wSkillLevel = ++oSkill.m_wSkillLevel;
                    }
                    break;
                case EquipLevelupReqArg oArg:
                    if (oHeroes.TryGetValue(oArg.m_dwRoleID, out oHero))
                    {
                        EquipData oEquip;
                        if (!oHero.m_oEquipInfo.TryGetValue(oArg.m_eEquipPart, out oEquip))
                        {
                            oHero = null;
                            break;
                        }
                        ((EquipLevelupReqRes)roRes).m_wEquipLevel = ++oEquip.m_wEquipLevel;
                    }
                    break;
            }
            if (oHero != null)
            {
                PtcG2CNtf_UpdateHero oUpdate = new PtcG2CNtf_UpdateHero();
                oUpdate.m_oHeroInfo = (HeroInfo)oHero.Clone();
                m_pNetServerProcessor.Send(dwTcpLinkID, oUpdate, 0, true);
                Log("hero {0} of account {1} sent back", oHero.m_dwTemplateID, oAccount.m_qwAccountID);
            }
        }
    }
}
