/*
 * Applies a server notice that lists one or more changed attributes for a unit. Process writes
 * each pair into the unit's Attribute component. When the list includes HP for a hero owned by the
 * local account, it also copies that HP into the hero HP record the account keeps for the current
 * map type. Guild boss, camp war and guild war maps use an HP table keyed by role ID, elite match
 * uses a saved-info object per role, and every other map type keeps no copy. The payload is the
 * unit ID and a sorted attribute map.
 */
using System;
using GameCore;
using core.unit;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    // <summary>
    // 功能：属性发生变化
    // </summary>
    public class PtcG2CNtf_AttributeChanged : CProtocol
    {
        public PtcG2CNtf_AttributeChanged()
            : base(PROTOCOL_TYPE)
        {
            m_dwUnitID = 0;
            m_oAttributes = new SortedDictionary<EAttribute, int>();
        }

        public const uint PROTOCOL_TYPE = 217u;    //协议号

        public uint m_dwUnitID;

        public SortedDictionary<EAttribute, int> m_oAttributes;		//变化了的属性，属性数量可能不止一个

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore pApp = (CCore)pNetworkCallBack;

            CUnit pUnit = pApp.UnitFactory.GetUnit(m_dwUnitID);

            // A unit that is not found locally makes the whole notice a no-op, including the HP
            // bookkeeping.
            if(pUnit != null)
            {
                // bHp records whether HP was in the batch. It is kept apart from nNewValue because
                // an HP of 0 is a real value and cannot signal that HP is absent.
                bool bHp = false;
                int nNewValue = 0;
                IAttributes pAttributeComponent = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                //遍历变化了的属性
                foreach (KeyValuePair<EAttribute,int> Pair in m_oAttributes)
                {
                    //将属性设置，会抛消息
                    pAttributeComponent[Pair.Key] = Pair.Value;

                    // 战斗专用，用于存储当前英雄的血量
                    if (Pair.Key == EAttribute.ATTR_HP)
                    {
                        // Map keys are unique, so there is at most one HP entry and nNewValue ends
                        // up holding exactly that value.
                        bHp = true;
                        nNewValue = Pair.Value;
                    }
                }

                if (bHp)
                {
                    // HP is recorded only for heroes whose AccountID matches the local account ID;
                    // other unit types and heroes of other accounts are skipped.
                    if (pUnit.RoleItem.nUnitType == EUnitType.EUT_HERO && pUnit.AccountID == pApp.Account.GetAccountID())
                    {
                        SortedDictionary<uint, uint> oHP;

                        // The current scene's map type picks the account table that receives the
                        // HP; the first three cases and default record nothing.
                        switch (pApp.Scene.MapCfg.m_eMapType)
                        {
                            case EMapType.EMT_REAL_HUNDREDS_TOWERS:
                                break;
                            case EMapType.EMT_GUILD_CAMP:
                                break;
                            case EMapType.EMT_BATTLE_FIELD:
                                break;
                            case EMapType.EMT_GUILD_BOSS:
                                oHP = pApp.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oHP;
                                // Insert-or-overwrite keyed by RoleItem.ID: a hero already in the
                                // table has its HP replaced and a new one is added, so each role
                                // appears once.
                                if (oHP.ContainsKey(pUnit.RoleItem.ID))
                                {
                                    oHP[pUnit.RoleItem.ID] = (uint)nNewValue;
                                }
                                else
                                {
                                    oHP.Add(pUnit.RoleItem.ID, (uint)nNewValue);
                                }
                                break;
                            case EMapType.EMT_CAMP_WAR:
                                oHP = pApp.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_oHP;
                                // The same insert-or-overwrite as in the guild boss case, applied
                                // to the camp war table.
                                if (oHP.ContainsKey(pUnit.RoleItem.ID))
                                {
                                    oHP[pUnit.RoleItem.ID] = (uint)nNewValue;
                                }
                                else
                                {
                                    oHP.Add(pUnit.RoleItem.ID, (uint)nNewValue);
                                }
                                break;
                            case EMapType.EMT_GUILD_WAR:
                                oHP = pApp.Account.AccountInfo.m_oAccountMainData.m_oGuildWarHeroList.m_oHP;
                                // The same insert-or-overwrite, applied to the guild war table.
                                if (oHP.ContainsKey(pUnit.RoleItem.ID))
                                {
                                    oHP[pUnit.RoleItem.ID] = (uint)nNewValue;
                                }
                                else
                                {
                                    oHP.Add(pUnit.RoleItem.ID, (uint)nNewValue);
                                }
                                break;
                            case EMapType.EMT_ELITE_MATCH:
                                UnitSavedInfo oInfo = null;
                                // On a miss TryGetValue leaves oInfo null, so a new UnitSavedInfo
                                // is created and registered first and the HP write below always
                                // has a target.
                                if (!pApp.Account.AccountInfo.m_oAccountMainData.m_oEliteMatchHeroList.m_oHeroInfo.TryGetValue(pUnit.RoleItem.ID, out oInfo))
                                {
                                    oInfo = new UnitSavedInfo();
                                    pApp.Account.AccountInfo.m_oAccountMainData.m_oEliteMatchHeroList.m_oHeroInfo.Add(pUnit.RoleItem.ID, oInfo);
                                }

                                // Only m_dwHP is set here; the other fields of the saved info keep
                                // what they held or their defaults.
                                oInfo.m_dwHP = (uint)nNewValue;
                                break;
                            default:
                                break;
                        }
                    }
                     
                }
                    
            }
        }

        public override string GetName()
        {
            return "PtcG2CNtf_AttributeChanged";
        }

        public override ushort GetProfileLevel()
        {
            return 3;
        }

        public override void Clear()
        {
            m_dwUnitID = 0;
            // The map is emptied in place so that UnMarshal, which receives it without ref, can
            // fill the same instance.
            m_oAttributes.Clear();
        }
        public override CData CreateData()
        {
            return new PtcG2CNtf_AttributeChanged();
        }
        public override CData Clone()
        {
            COctetsStream os = new COctetsStream();

            CData another = CreateData();
            os.Marshal(this);
            os.UnMarshal(another);
            return another;
        }
        public override IOctetsStream Marshal(IOctetsStream os)
        {

            COctetsStream stream = os as COctetsStream;

            stream.Marshal(this.m_dwUnitID);
            // The unit ID comes first and the attribute map second, and UnMarshal must read them
            // in that order.
            stream.Marshal(this.m_oAttributes);
            return os;
        }
        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            COctetsStream stream = os as COctetsStream;

            stream.UnMarshal(ref this.m_dwUnitID);
            stream.UnMarshal(this.m_oAttributes);
            return os;
        }
        public override IStringBuilder MarshalString(IStringBuilder sb)
        {
            CStringBuilder stream = sb as CStringBuilder;
            // Produces debug text such as PtcG2CNtf_AttributeChanged{m_dwUnitID = 12,
            // m_oAttributes = ...}.
            stream.Marshal("PtcG2CNtf_AttributeChanged{");
            stream.Marshal("m_dwUnitID = ");
            stream.Marshal(m_dwUnitID);
            stream.Marshal(", m_oAttributes = ");
            stream.Marshal(m_oAttributes);
            stream.Marshal("}");
            return sb;
        }
    }
}
