/*
 * A unit component that adds buffs when its owner enters an offline scene. PostInit subscribes
 * heroes of the local account to revive and account scene-entry events, which both lead to
 * _AddAccountBuff. Every owner is subscribed to its own scene-entry event, which leads to
 * _AddUnitBuff. UnInit removes the same handlers under the same account check. The order is Init,
 * then PostInit, then UnInit, with Owner set by Init. Every buff goes into the owner's BuffList
 * component; if the owner has none, nothing is added.
 */
using GameCore;
using core.unit;
using core.buff;

namespace core.buff
{
    public class PassiveBuff : IUnitComponent
    {
        public CUnit Owner{ get; private set; }
        public EUnitComponentType Type
        {
            get
            {
                return EUnitComponentType.PassiveBuff;
            }
        }
        
        /// <summary>
        /// Returns false for a null unit, and Owner stays null.
        /// </summary>
        public bool Init(CUnit unit)
        {
            Owner = unit;
            return Owner != null;
        }

        public void PostInit()
        {
            // Only units whose AccountID matches the current account get the account-level buffs
            // on scene entry and revive.
            if (Owner.AccountID == CSingletonCore.Instance().Core.Account.GetAccountID())
            {
                Owner.OnRevived += Owner_OnRevived;
                CSingletonCore.Instance().Core.Account.OnEnteredScene += _AddAccountBuff;
            }

            Owner.OnEnteredScene += _AddUnitBuff;
        }

        /// <summary>
        /// Revive reapplies the account buffs using the owner, the core's account and the core's
        /// current scene; the event argument is not used.
        /// </summary>
        private void Owner_OnRevived(CUnit obj)
        {
            if (Owner.AccountID == CSingletonCore.Instance().Core.Account.GetAccountID())
            {
                _AddAccountBuff(CSingletonCore.Instance().Core.Account, CSingletonCore.Instance().Core.Scene);
            }
        }

        /// <summary>
        /// Adds buffs in this order: a map-type buff, the map's initial hero buffs, the role config
        /// buffs, then the account's hero-development buffs. It acts only in offline scenes.
        /// </summary>
        private void _AddAccountBuff(CAccount account, CScene scene)
        {
            if (Owner != null && scene != null && scene.IsOfflineScene)
            {
                var buffList = Owner.GetComponent(EUnitComponentType.BuffList) as core.buff.BuffList;
                if (buffList == null)
                {
                    return;
                }

                switch (scene.MapCfg.MapType)
                {
                    case EMapType.EMT_ENCHOU:
                    {
                        var processor = Owner.Core.GetEnChou();
                        if (processor != null)
                        {
                            var ecType = processor.GetECTypeByMap(scene.MapID);
                            // The config is keyed by the EnChou type plus one, so type 0 reads
                            // config 1.
                            var heroCfg = Owner.Core.TableMgr.EnChouHeroTable.GetEnChouHeroCfg((byte)((byte)ecType + 1));
                            if (heroCfg != null)
                            {
                                // Level1 is checked first, so a role listed in both lists gets
                                // only the high buff.
                                if (heroCfg.m_oLevel1.Contains(Owner.RoleItem.ID))
                                {
                                    // EnChou buffs are tagged as Skill source, while ZhengBa and
                                    // arena buffs below use Buff and the list buffs use Other.
                                    buffList.AddBuff(heroCfg.m_wHighBuffID, heroCfg.m_wHighBuffLevel, Owner.UnitID, EBuffSource.Skill);
                                }
                                else if (heroCfg.m_oLevel2.Contains(Owner.RoleItem.ID))
                                {
                                    buffList.AddBuff(heroCfg.m_wLowBuffID, heroCfg.m_wLowBuffLevel, Owner.UnitID, EBuffSource.Skill);
                                }
                            }
                        }
                    }
                        break;
                    case EMapType.EMT_ZHENGBA:
                    {
                        var zhengbaCfg = Owner.Core.TableMgr.ZhengBaTable.GetZhengBaConf(1);
                        if (zhengbaCfg != null)
                        {
                            buffList.AddBuff(zhengbaCfg.m_wHeroBuffID, zhengbaCfg.m_wHeroBuffLevel, Owner.UnitID, EBuffSource.Buff);
                        }
                    }
                        break;
                    case EMapType.EMT_OFFLINE_ARENA:
                    {
                        var globalCfg = Owner.Core.TableMgr.GlobalTable.GetGlobalCfg(1);
                        if (globalCfg != null)
                        {
                            // The arena buff is always added at level 1, with its ID from global
                            // config row 1.
                            buffList.AddBuff(globalCfg.m_wArenaBuffID, 1, Owner.UnitID, EBuffSource.Buff);
                        }
                    }
                        break;
                }

                for (int i = 0; i < scene.MapCfg.m_oInitBuffForHero.Count; i++)
                {
                    buffList.AddBuff(scene.MapCfg.m_oInitBuffForHero[i], 1, Owner.UnitID, EBuffSource.Other);
                }

                for (int i = 0; i < Owner.RoleItem.RoleTableCfg.m_oBuff.Count; i++)
                {
                    buffList.AddBuff(Owner.RoleItem.RoleTableCfg.m_oBuff[i], 1, Owner.UnitID, EBuffSource.Other);
                }

                account.HeroDevelop.AddBuff(Owner);
            }
        }

        /// <summary>
        /// NPC units get the role config buffs and the map's NPC entry buffs, then return early.
        /// Any other unit gets only the map's hero entry buffs.
        /// </summary>
        private void _AddUnitBuff(CUnit unit, CScene scene)
        {
            if (unit != null && scene != null && scene.IsOfflineScene)
            {
                var buffList = Owner.GetComponent(EUnitComponentType.BuffList) as core.buff.BuffList;
                if (buffList == null)
                {
                    return;
                }

                if (unit.UnitType == EUnitType.EUT_NPC)
                {
                    for (int i = 0; i < Owner.RoleItem.RoleTableCfg.m_oBuff.Count; i++)
                    {
                        buffList.AddBuff(Owner.RoleItem.RoleTableCfg.m_oBuff[i], 1, Owner.UnitID, EBuffSource.Other);
                    }

                    for (int i = 0; i < scene.MapCfg.m_oEnterSceneBuffForNPC.Count; i++)
                    {
                        buffList.AddBuff(scene.MapCfg.m_oEnterSceneBuffForNPC[i], 1, Owner.UnitID, EBuffSource.Other);
                    }
                    
                    return;
                }

                for (int i = 0; i < scene.MapCfg.m_oEnterSceneBuffForHero.Count; i++)
                {
                    buffList.AddBuff(scene.MapCfg.m_oEnterSceneBuffForHero[i], 1, Owner.UnitID, EBuffSource.Other);
                }
            }
        }

        /// <summary>
        /// The account check mirrors PostInit so the same handlers are removed. Removing a handler
        /// that was never added is a no-op for C# events.
        /// </summary>
        public void UnInit()
        {
            if (Owner.AccountID == CSingletonCore.Instance().Core.Account.GetAccountID())
            {
                Owner.OnRevived -= Owner_OnRevived;
                CSingletonCore.Instance().Core.Account.OnEnteredScene -= _AddAccountBuff;
            }
            Owner.OnEnteredScene -= _AddUnitBuff;
        }
    }
}
