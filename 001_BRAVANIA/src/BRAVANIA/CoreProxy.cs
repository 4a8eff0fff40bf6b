/*
 * Gives Unity scripts and Lua code one static entry point into the GameCore simulation: most
 * methods fetch the core from CSingletonCore.Instance().Core and forward to its scene, account,
 * path manager, AI or config tables. Scene changes go through core requests, and the caller's
 * callback is stored in a CoreCallBack slot only after the request is accepted. A Lua function is
 * wrapped in a delegate, and any other object is cast to the slot's delegate type. Path queries
 * borrow a point list from CBlockResMgr, copy it into Vector2 values, then release it with
 * ClearTop. Map textures are turned into a walkable grid for the core scene and SceneUtility, or
 * into coarse block rectangles.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using GameCore;
using OBBENOR;
using LuaInterface;
namespace BRAVANIA
{
    /// <summary>
    /// Stateless static facade; callback state lives in CoreCallBack.Instance and game state in the
    /// core singleton, so calls made before the core exists fail inside the wrapped call.
    /// </summary>
    public sealed class CoreProxy
    {
        public enum ScreenAspect : int
        {
            /// <summary>
            /// 4:3屏幕比例
            /// </summary>
            Screen43,

            /// <summary>
            /// 16:9屏幕比例
            /// </summary>
            Screen169,

            /// <summary>
            /// 16:8屏幕比例
            /// </summary>
            Screen168
        }

        /// <summary>
        /// Matches the current screen to the nearest listed ratio within ±0.1, falling back to
        /// Screen169. For example, 1920x1080 gives 1.778 (Screen169), 2160x1080 gives 2.0
        /// (Screen168), and 2340x1080 gives 2.167, which is outside every window and also yields
        /// Screen169. The windows 1.23–1.43, 1.68–1.88 and 1.9–2.1 do not overlap, so the order of
        /// the checks does not change the result. A zero height makes the ratio infinite or NaN,
        /// which fails every test and also yields the default.
        /// </summary>
        public static ScreenAspect GetScreenAspect()
        {
            ScreenAspect retScreenAspect = ScreenAspect.Screen169;

            float currentAspect = (float)Screen.width / (float)Screen.height;

            if (Mathf.Abs(currentAspect - 1.3333334f) < 0.1f)
            {
                retScreenAspect = ScreenAspect.Screen43;
            }
            else if( Mathf.Abs( currentAspect - (16.0f / 9.0f)  ) < 0.1f )
            {
                retScreenAspect = ScreenAspect.Screen169;
            }
            else if( Mathf.Abs( currentAspect - 2 ) < 0.1f )
            {
                retScreenAspect = ScreenAspect.Screen168;
            }

            return retScreenAspect;
        }
		
        /// <summary>
        /// Adds the channel ID, MAC address and operating system from PaymentPlugin to the caller's
        /// credentials and returns whether the core accepted the login request.
        /// </summary>
        public static bool RequestLoginAccount( ushort wZoneID, 
                                                string strUserIdentity, 
                                                string strToken, 
                                                string strActivateCode)
        {
            if (!CSingletonCore.Instance().Core.LoginAccount(wZoneID, strUserIdentity, strToken, strActivateCode, PaymentPlugin.ChannelID, PaymentPlugin.MacAddress, PaymentPlugin.OperatingSystem))
                return false;

            return true;
        }


        /// <summary>
        /// Unlike RequestLoginAccount, the platform, MAC and OS come from the caller, and the
        /// request is for the account's brief info list.
        /// </summary>
        public static bool RequestAccountBriefInfo( ushort wZoneID, 
                                                    string strUserIdentity, 
                                                    string strToken,
                                                    string strPlatform,
                                                    string strMac,
                                                    ushort wOs )
        {
            if (!CSingletonCore.Instance().Core.ReqAccountBriefInfoList(wZoneID, strUserIdentity, strToken, strPlatform, strMac, wOs))
                return false;

            return true;
        }

        /// <summary>
        /// The enter-scene callback is registered only after the core accepts EnterScene. On
        /// failure, any earlier OnEnterSceneDelegate stays in place. The request carries a default
        /// EnterSceneInfo.
        /// </summary>
        public static bool RequestEnterScene( ushort wMapID, object d )
        {
            if (!CSingletonCore.Instance().Core.EnterScene(wMapID, new EnterSceneInfo()))
                return false;

            RegisterOnEnterScene(d);
            return true;
        }

        /// <summary>
        /// Removes five scene-specific finish handlers from the core's protocol table and schedules
        /// the delayed wait dialog before asking to leave. Both steps stay in effect when
        /// LeaveScene returns false, and in that case the leave callback is not replaced. d is
        /// either a LuaFunction or a CoreCallBack.LeaveScene. Any other non-null type throws at the
        /// cast, and null clears the slot.
        /// </summary>
        public static bool RequestLeaveScene(object d)
        {
            CSingletonCore.Instance().Core.RemoveProtocolHandlerDelegate(623, MessageHandler.Instance.FinishTianTi);
            CSingletonCore.Instance().Core.RemoveProtocolHandlerDelegate(884, MessageHandler.Instance.FinishPK3V3);
            CSingletonCore.Instance().Core.RemoveProtocolHandlerDelegate(1195, MessageHandler.Instance.FinishPK2V2);
            CSingletonCore.Instance().Core.RemoveProtocolHandlerDelegate(1402, MessageHandler.Instance.FinishChampion);
            CSingletonCore.Instance().Core.RemoveProtocolHandlerDelegate(1106, MessageHandler.Instance.FinishShenDiao);

            Client.Instance.DelayShowWaitDlg(Client.WaitDlgDelay0, Client.WaitDlgMsg1, Client.WaitDlgDelay1, Client.WaitDlgMsg2, Client.WaitDlgDelay2);

            if (!CSingletonCore.Instance().Core.LeaveScene())
                return false;

            if (d is LuaFunction)
            {
                // The closure captures d, so the Lua function must stay alive until the core
                // invokes OnLeaveSceneDelegate.
                CoreCallBack.Instance.OnLeaveSceneDelegate = delegate
                {
                    LuaFunction fun = (LuaFunction)d;
                    fun.Call();
                };
            }
            else
            {
                CoreCallBack.Instance.OnLeaveSceneDelegate = (CoreCallBack.LeaveScene)d;
            }

            return true;
        }

        /// <summary>
        /// Maps the 2D positions onto the core's ground plane: Vector2.x becomes m_fX and Vector2.y
        /// becomes m_fZ, leaving the height at its default. mustPass is chosen exactly as in
        /// FindPath. It is true for a null unit, for the current hero and for units not friendly to
        /// it, false for other friendly units, and always false for roles marked NeverDynamicBlock.
        /// </summary>
        public static bool RequestMove(CUnit unit, Vector2 start, Vector2 end, EMoveState eMoveState, bool bIsAround, float fXiShu = 1.0f, bool bNoCrash = false)
        {
            FloatVector3 endVector = new FloatVector3();

            endVector.m_fX = end.x;
            endVector.m_fZ = end.y;

            FloatVector3 startVector = new FloatVector3();

            startVector.m_fX = start.x;
            startVector.m_fZ = start.y;

            // end可以当成没有障碍的点
            bool mustPass = true;
            if(unit != null && unit.Core.Account.CurHero != null)
            {
                mustPass = unit.Core.Account.CurHero.GetRelation(unit) != EBattleRelation.BATTLE_RELATION_AMICABLE;

                // The hero's relation to itself would otherwise decide the flag, so the hero is
                // forced to true explicitly.
                if(unit.Core.Account.CurHero.UnitID == unit.UnitID)
                {
                    mustPass = true;
                }
            }

            // This check comes after the relation checks so that NeverDynamicBlock overrides them.
            if(unit != null && unit.RoleItem.NeverDynamicBlock)
            {
                mustPass = false;
            }
            uint key = CSingletonCore.Instance().Core.PathMgr.RequestMove(unit, startVector, endVector, eMoveState, bIsAround, fXiShu, false, mustPass, bNoCrash);

            return true;
        }

		/// <summary>
		/// CoreCallBack holds one event handler slot, so this replaces any earlier handler rather
		/// than adding to it.
		/// </summary>
		public static void RegisterEventHandler(CoreCallBack.HandleEventDelegate handler)
		{
			CoreCallBack.Instance.OnHandleEvent = handler;
		}

		public static void UnRegisterEventHandler(CoreCallBack.HandleEventDelegate handler)
		{
			CoreCallBack.Instance.OnHandleEvent = null;
		}

        /// <summary>
        /// A Lua callback receives the map ID as a double because Lua numbers are doubles. A
        /// non-Lua d must be a CoreCallBack.EnterScene, and null clears the slot.
        /// </summary>
        public static void RegisterOnEnterScene(object d)
        {
            if (d is LuaFunction)
            {
                CoreCallBack.Instance.OnEnterSceneDelegate = delegate(ushort mapID)
                {
                    LuaFunction fun = (LuaFunction)d;
                    fun.Call((double)mapID);
                };
            }
            else
            {
                CoreCallBack.Instance.OnEnterSceneDelegate = (CoreCallBack.EnterScene)d;
            }
        }

        /// <summary>
        /// Same wrapping as RegisterOnEnterScene, but it fills the after-enter slot, so the two
        /// callbacks can be set independently.
        /// </summary>
        public static void RegisterOnAfterEnterScene(object d)
        {
            if (d is LuaFunction)
            {
                CoreCallBack.Instance.OnAfterEnterSceneDelegate = delegate(ushort mapID)
                {
                    LuaFunction fun = (LuaFunction)d;
                    fun.Call((double)mapID);
                };
            }
            else
            {
                CoreCallBack.Instance.OnAfterEnterSceneDelegate = (CoreCallBack.AfterEnterScene)d;
            }
        }

        /// <summary>
        /// Only Lua functions are accepted: any other object, including null, leaves the current
        /// OnValuesChanged delegate unchanged. Use UnRegisterValueChanged to clear it.
        /// </summary>
        public static void RegisterValueChanged(object d)
        {
            if (d is LuaFunction)
            {
                CoreCallBack.Instance.OnValuesChanged = 
                    delegate(EAccountValuesType eValuesType, ulong qwCurValue)
                    {
                        LuaFunction fun = (LuaFunction)d;
                        fun.Call(eValuesType, qwCurValue);
                    };
            }
        }

        public static void UnRegisterValueChanged()
        {
            CoreCallBack.Instance.OnValuesChanged = null;
        }

        public static bool CanUnitMove(CUnit unit)
        {
            return CSingletonCore.Instance().Core.CanUnitMove(unit);
        }

        public static MapCfg GetMapCfg(ushort mapID)
        {
            return CSingletonCore.Instance().Core.GetMapItem(mapID);
        }

        public static string GetMapResource(ushort mapID)
        {
            MapCfg mapCfg = CSingletonCore.Instance().Core.GetMapItem(mapID);
            return mapCfg.MapResource;
        }

        /// <summary>
        /// The born position's X and Z become the Vector2's x and y, matching the plane used by
        /// RequestMove and the path queries.
        /// </summary>
        public static Vector2 GetMapBornPosition(ushort mapID)
        {
            MapCfg mapCfg = CSingletonCore.Instance().Core.GetMapItem(mapID);
            return new Vector2(mapCfg.BornPosition.m_fX, mapCfg.BornPosition.m_fZ);
        }

        /// <summary>
        /// Returns a straight-line path of at most fLength, or null when the navigator finds no
        /// points. A negative length means the default 5. When the unit's current roll speed is
        /// below its configured RollSpeed, the length is scaled down but never up. For example,
        /// GetRollSpeed 0.03 with RollSpeed 600 gives 0.03*10000/600 = 0.5, so 5 becomes 2.5. A
        /// rate of 1 or more leaves the length unchanged.
        /// </summary>
        public static List<Vector2> FindDirectPath(CUnit pUnit, Vector2 st, Vector2 ed, float fLength = -1.0f)
        {
            List<Vector2> result = null;
            CCore core = CSingletonCore.Instance().Core;
            CNavigate navigate = core.Scene.GetNavigate();
            // Taken from the CBlockResMgr pool; the matching ClearTop below must run after the
            // points are copied out.
            var retList = CBlockResMgr.Instance.NewCPointList();

            if (fLength < 0.0f)
                fLength = 5.0f;

            if (pUnit != null && pUnit.RoleItem.RollSpeed > 0.0f)
            {
                float fRate = pUnit.GetRollSpeed() * 10000.0f / pUnit.RoleItem.RollSpeed;

                if (fRate < 1.0f)
                    fLength *= fRate;
            }

            // Both endpoints are also allocated from the pool, and ClearTop releases them together
            // with the list.
            navigate.FindDirectPath(CBlockResMgr.Instance.NewCPoint(st.x, st.y), CBlockResMgr.Instance.NewCPoint(ed.x, ed.y), out retList, fLength, true);
            if (retList.Count > 0)
            {
                result = new List<Vector2>();
                foreach (var pt in retList)
                {
                    result.Add(new Vector2((float)pt.x, (float)pt.y));
                }
            }
            CBlockResMgr.Instance.ClearTop();
            return result;
        }

        /// <summary>
        /// Returns null when there is no scene or navigator, or when no path is found. The early
        /// returns come before anything is taken from CBlockResMgr, so they need no ClearTop. oUnit
        /// only decides the mustPass flag, using the same rules as RequestMove.
        /// </summary>
        public static List<Vector2> FindPath(Vector2 st, Vector2 ed, CUnit oUnit = null)
        {
            List<Vector2> result = null;
            CCore core = CSingletonCore.Instance().Core;
            if (core.Scene == null)
                return null;

            CNavigate navigate = core.Scene.GetNavigate();
            if (navigate == null)
                return null;

            var retList = CBlockResMgr.Instance.NewCPointList();

            bool mustPass = true;
            if (oUnit != null && core.Account.CurHero != null)
            {
                mustPass = core.Account.CurHero.GetRelation(oUnit) != EBattleRelation.BATTLE_RELATION_AMICABLE;

                if (core.Account.CurHero.UnitID == oUnit.UnitID)
                {
                    mustPass = true;
                }
            }

            if (oUnit != null && oUnit.RoleItem.NeverDynamicBlock)
            {
                mustPass = false;
            }


            navigate.FindPath(CBlockResMgr.Instance.NewCPoint(st.x, st.y), CBlockResMgr.Instance.NewCPoint(ed.x, ed.y), out retList, mustPass);
            if (retList.Count > 0)
            {
                result = new List<Vector2>();
                foreach (var pt in retList)
                {
                    result.Add(new Vector2((float)pt.x, (float)pt.y));
                }
            }
            // ClearTop releases the point list taken from CBlockResMgr at the start, so it must
            // follow copying the points into result, as in FindDirectPath.
            CBlockResMgr.Instance.ClearTop();
            return result;
        }

        /// <summary>
        /// Walks from st in the direction angle, passing nBlockNum for both block limits of the
        /// navigator. It returns null when there is no core, scene or navigator, or when the
        /// navigator yields no points.
        /// </summary>
        public static List<Vector2> FindPathByDir(Vector2 st, float angle, uint nBlockNum = 5)
        {
            List<Vector2> result = null;
            CCore core = CSingletonCore.Instance().Core;
            if (core == null)
                return null;

            if (core.Scene == null)
                return null;

            CNavigate navigate = core.Scene.GetNavigate();
            if (navigate == null)
                return null;

            var retList = CBlockResMgr.Instance.NewCPointList();
            navigate.FindPathByDir(CBlockResMgr.Instance.NewCPoint(st.x, st.y),angle, out retList, nBlockNum, nBlockNum, true);
            if (retList == null)
                return null;

            if (retList.Count > 0)
            {
                result = new List<Vector2>();
                foreach (var pt in retList)
                {
                    result.Add(new Vector2((float)pt.x, (float)pt.y));
                }
            }
            CBlockResMgr.Instance.ClearTop();
            return result;
        }

        /// <summary>
        /// Turns the texture into a walkable grid indexed [x, y] and gives the same array to both
        /// the core scene and SceneUtility, so the two share one grid. Unity's GetPixels returns
        /// rows from the bottom up, so pixel (i, j) sits at j*width+i. A cell is true for any pixel
        /// that is not exactly black; black pixels become false.
        /// </summary>
        public static void SetMapData(Texture2D tex, int gridNumPerMeter, float groundStartX, float groundLevelY, float groundStartZ)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (core == null)
                return;
            
            bool[,] arrRet = new bool[tex.width, tex.height];
            Color[] cls = tex.GetPixels();
            for (int j = 0; j < tex.height; j++)
            {
                for (int i = 0; i < tex.width; i++)
                {
                    arrRet[i,j] = cls[j * tex.width + i] != Color.black;
                }
            }
            core.Scene.SetMapData(arrRet, gridNumPerMeter, groundStartX, groundLevelY, groundStartZ);
            SceneUtility.Instance.SetMapData(arrRet, gridNumPerMeter, groundStartX, groundLevelY, groundStartZ);
        }

        /// <summary>
        /// Uses the same black-pixel grid as SetMapData, then groups it into 4x4 pixel cells. A
        /// cell is marked as a block only when all 16 of its pixels are black. Trailing columns or
        /// rows that do not fill a whole cell are dropped: a width of 10 gives 2 cells and ignores
        /// the last 2 columns. Each cell is rate/gridNumPerMeter long, so 10 pixels per meter gives
        /// 0.4. Cell i = 2 then spans x 0.8 to 1.2, measured from 0 rather than from the ground
        /// origin.
        /// </summary>
        public static List<CBlockRect> GetBlockRect(Texture2D tex, int gridNumPerMeter)
        {
            bool[,] arrRet = new bool[tex.width, tex.height];
            Color[] cls = tex.GetPixels();
            for (int j = 0; j < tex.height; j++)
            {
                for (int i = 0; i < tex.width; i++)
                {
                    arrRet[i, j] = cls[j * tex.width + i] != Color.black;
                }
            }
            int rate = 4;
            // The division is done in float, so gridNumPerMeter 10 gives mul 2.5.
            float mul = gridNumPerMeter / (float)rate;
            int width = 0, height = 0;
            height = arrRet.GetLength(1);
            width = arrRet.GetLength(0);

            List<CBlockRect> result = new List<CBlockRect>();

            // Each counter holds at most 16, so ushort is wide enough.
            ushort[,] num = new ushort[width / rate, height / rate];
            for (int i = 0; i < width / rate * rate; i++)
            {
                for (int j = 0; j < height / rate * rate; j++)
                {
                    if (arrRet[i, j] == false)
                    {
                        // Only pixels in the kept columns and rows are counted into num.
                        int x = (int)i / rate;
                        int y = (int)j / rate;
                        num[x, y]++;
                    }
                }
            }

            // Cells are added column by column, so the cell (i, j) is at index i*(height/rate)+j
            // in the result.
            for (int i = 0; i < width / rate; i++)
            {
                for (int j = 0; j < height / rate; j++)
                {
                    CBlockRect nc = new CBlockRect();
                    // rate*rate is 16, the pixel count of a full cell.
                    nc.m_bIsBlock = num[i, j] >= rate * rate;
                    nc.m_fLeftX = (i * (1.0f / mul));
                    nc.m_fRightX = ((i + 1) * (1.0f / mul));
                    nc.m_fBottomY = ((j) * (1.0f / mul));
                    nc.m_fTopY = ((j + 1) * (1.0f / mul));
                    result.Add(nc);
                }
            }
            return result;
        }

        public static Vector3 GetGroundPosition(float x, float z)
        {
            return Vector3.zero;
        }

        /// <summary>
        /// Releases only locks taken with ELR_OTHER; locks held for other reasons stay in place.
        /// </summary>
        public static void UnlockUnitMove(uint unitID)
        {
            CCore core = CSingletonCore.Instance().Core;
            core.PathMgr.UnlockUnitMove(unitID, ELockReason.ELR_OTHER);
        }

        /// <summary>
        /// The signed unit ID is cast to uint for the path manager, which keys units by uint.
        /// </summary>
        public static void OnPlayerOperate(Int32 unitID, EMoveState ems, bool isJoyOrClick = false)
        {
            CCore core = CSingletonCore.Instance().Core;
            core.PathMgr.OnPlayerOperate((uint) unitID, ems, isJoyOrClick);
        }

        public static bool StopUnitMove(CUnit unit, bool isUnlock = true)
        {
            CCore core = CSingletonCore.Instance().Core;
            return core.StopUnitMove(unit, isUnlock);
        }

        public static CUnit GetHeroUnit(uint roleID)
        {
            CCore core = CSingletonCore.Instance().Core;
            return core.Account.GetBattleHeroUnit(roleID);
        }

        /// <summary>
        /// Acts only when the unit exists and runs the auto-attack AI with a controller. It then
        /// sets IsCastByAI to false, and every other case returns without a change.
        /// </summary>
        public static void SetIsCastByAi(uint roleID)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (core.Scene == null)
                return;

            CUnit unit = core.Scene.GetUnit(roleID);
            if (unit == null)
                return;

            if (unit.UnitAiMgr.AiType != EAiType.EAT_AUTOATTACK || unit.UnitAiMgr.AutoAttackAiCtrl == null)
                return;

            unit.UnitAiMgr.AutoAttackAiCtrl.IsCastByAI = false;
        }

        /// <summary>
        /// The AI of the current hero, not of unitID, receives the request; unitID is passed on as
        /// its preferred target.
        /// </summary>
        public static void SelectPriorityAttack(uint unitID)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (core.Account.CurHero == null)
                return;

            CUnit unit = core.Account.CurHero;
            if (unit.UnitAiMgr == null)
                return;

            unit.UnitAiMgr.SelectPriorityAttack(unitID);
        }

        /// <summary>
        /// Allows the cast by default: it returns true when there is no scene, no unit with roleID,
        /// or no AI manager. Otherwise the AI decides, with both extra flags passed as false.
        /// </summary>
        public static bool BeforeRealCastSkill(uint roleID, ushort skillID)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (core.Scene == null)
                return true;

            CUnit unit = core.Scene.GetUnit(roleID);
            if (unit == null)
                return true;

            if (unit.UnitAiMgr == null)
                return true;

            return unit.UnitAiMgr.BeforeRealCastSkill(skillID, false, false);
        }

        /// <summary>
        /// Requires a loaded scene but always acts on the current hero, whatever unit is selected.
        /// </summary>
        public static void OnSkillButtonPress(bool state, ushort skillID)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (core.Scene == null)
                return;

            CUnit unit = core.Account.CurHero;
            if (unit == null)
                return;

            if (unit.UnitAiMgr == null)
                return;

            unit.UnitAiMgr.OnSkillButtonPress(state, skillID);
        }

        public static HeroGrowTable GetHeroGrowTable()
        {
            CCore core = CSingletonCore.Instance().Core;
            return core.TableMgr.HeroGrowTable;
        }

        public static CCore GetGameCore()
        {
            CCore core = CSingletonCore.Instance().Core;
            return core;
        }

        /// <summary>
        /// The global config is a single row stored under key 1. GetChangeHeroCD reads the same
        /// row.
        /// </summary>
        public static GlobalCfg GetGlobalCfg()
        {
            CCore core = CSingletonCore.Instance().Core;
            return core.TableMgr.GlobalTable.GetGlobalCfg((ushort)1);
        }
       
        /// <summary>
        /// Returns seven slots indexed by EEquipPart values 0 through 6. An empty part gets a fresh
        /// EquipData rather than null, so callers can read every slot. The hero must be known to
        /// the account, since its equip map is read without a check.
        /// </summary>
        public static EquipData[] GetEquipData(int iHeroID)
        {
            CAccount acc = CSingletonCore.Instance().Core.GetAccount();

            HeroInfo hero = acc.GetSingleHero((uint)iHeroID);

            EquipData[] equipDatas = new EquipData[7];

            for (int i = 0; i <= 6; i++)
            {
                if (hero.m_oEquipInfo.ContainsKey((EEquipPart)i))
                {
                    equipDatas[i] = hero.m_oEquipInfo[(EEquipPart)i];
                }
                else
                {
                    equipDatas[i] = new EquipData();
                }
            }

            return equipDatas;
        }

        #region 装备相关
        public static EquipTable GetEquipTable()
        {
            return CSingletonCore.Instance().Core.TableMgr.EquipTable;
        }

        public static EquipGrowTable GetEquipGrowTable()
        {
            return CSingletonCore.Instance().Core.TableMgr.EquipGrowTable;
        }

        /// <summary>
        /// The quality enum value is used directly as the row key of the equip grow table.
        /// </summary>
        public static EquipGrowCfg GetEquipGrowCfg(EQuality eQuality)
        {
            var t = GetEquipGrowTable();
            return t.GetEquipGrowCfg((ushort)eQuality);
        }
        #endregion 装备相关

        public static HeroEvolutionTable GetEvolutionTable()
        {
            return CSingletonCore.Instance().Core.TableMgr.HeroEvolutionTable;
        }

        public static SShopTypeConf GetShopTypeConf(ushort shopType)
        {
            return CSingletonCore.Instance().Core.TableMgr.ShopTable.GetSShopTypeConf(shopType);
        }

        public static SShopRefreshConf GetShopRefreshConf(ushort shopType)
        {
            return CSingletonCore.Instance().Core.TableMgr.ShopRefreshTable.GetSShopRefreshConf(shopType);
        }

        public static ArenaPurchaseConf GetArenaPurchaseConf(ushort key)
        {
            return CSingletonCore.Instance().Core.TableMgr.ArenaPurchaseTable.GetArenaPurchaseConf((uint)key);
        }

        public static SystemBuyCostCfg GetSystemBuyCostCfg(ushort key)
        {
            return CSingletonCore.Instance().Core.TableMgr.SystemBuyCostTable.GetSystemBuyCostCfg(key);
        }

        public static ItemConf GetItemConf(uint itemID)
        {
            return CSingletonCore.Instance().Core.TableMgr.BaseItemTable.GetItemConf(itemID);
        }

        public static HeroDevelop GetHeroDevelop()
        {
            CAccount acc = CSingletonCore.Instance().Core.GetAccount();
            return acc.HeroDevelop;
        }

        public static CShopBag GetShopBag()
        {
            CAccount acc = CSingletonCore.Instance().Core.GetAccount();
            return acc.ShopBag;
        }

        public static CArenaMgr GetArenaMgr()
        {
            CAccount acc = CSingletonCore.Instance().Core.GetAccount();
            return acc.ArenaMgr;
        }

        public static void SendGMCmd( string strMessage)
        {
            CSingletonCore.Instance().Core.SendGMCmd( strMessage );
        }

        /// <summary>
        /// A cut scene start hides the current hero through its AI manager, and its end shows it
        /// again. Without an account or hero the call does nothing.
        /// </summary>
        public static void OnCutSceneChange(bool bIsStart)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (core == null || core.Account == null)
                return;
            CUnit hero = core.Account.CurHero;
            if (hero == null)
                return;
            hero.UnitAiMgr.HideInScene(bIsStart);
        }

        public static void CancelAllBufferAction()
        {
            CCore core = CSingletonCore.Instance().Core;
            if (core == null)
                return;

            CUnit unit = core.Account.CurHero;
            if (unit == null)
                return;

            unit.UnitAiMgr.CancelAllBufferAction();
        }

        public static void RegisterChargePoint(Vector2 target)
        {
			CCore core = CSingletonCore.Instance().Core;
            if (core == null)
                return;

            CUnit unit = core.Account.CurHero;
            if (unit == null)
                return;

            CGeometry2D.CPoint targetPoint = new CGeometry2D.CPoint(target.x, target.y);
            unit.UnitAiMgr.RegisteChargePoint(targetPoint);
		}


        /// <summary>
        /// 百分之百客户端起点用, 配合停止ai和pathmove状态可以使用, 不要改动
        /// </summary>
        public static void RegisterStartMovePoint(Vector2 target)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (core == null)
                return;

            CUnit unit = core.Account.CurHero;
            if (unit == null)
                return;

            CGeometry2D.CPoint targetPoint = new CGeometry2D.CPoint(target.x, target.y);
            unit.UnitAiMgr.RegisteStartMovePoint(targetPoint);
        }

        /// <summary>
        /// Records the facing angle and the current tick on the hero's AI. ChangeFaceByPoint then
        /// leaves this direction alone for 250 ms. Returns false only when there is no core or
        /// hero.
        /// </summary>
        public static bool ChangeFaceByDir(float fAngle)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (core == null)
                return false;

            CUnit unit = core.Account.CurHero;
            if (unit == null)
                return false;

            unit.UnitAiMgr.m_fLastChargeDir = fAngle;
            unit.UnitAiMgr.m_nLastChargeTick = Environment.TickCount;
            return true;
        }

        /// <summary>
        /// Turns the vector from the hero's ground position (X, Z) to vec into a facing angle.
        /// Calls within 250 ms of the last recorded tick are ignored, so a direction set by
        /// ChangeFaceByDir or an earlier point is held at least that long. For example, a call 100
        /// ms after ChangeFaceByDir returns at once, and one at 300 ms updates both fields.
        /// </summary>
        public static void ChangeFaceByPoint(Vector2 vec)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (core == null)
                return;

            CUnit unit = core.Account.CurHero;
            if (unit == null)
                return;

            
            if (Environment.TickCount - unit.UnitAiMgr.m_nLastChargeTick < 250)
            {
                return;
            }

            CGeometry2D.CPoint targetVec = new CGeometry2D.CPoint(vec.x, vec.y);
            targetVec -= CGeometry2D.FloatV3ToPoint2(unit.Position.Coordinate);
            unit.UnitAiMgr.m_fLastChargeDir = CGeometry2D.GetAngleByFaceVec(targetVec.Normalized());
            unit.UnitAiMgr.m_nLastChargeTick = Environment.TickCount;

            return;
        }
        /// <summary>
        /// Marks the joystick as active on the hero's AI with the given angle. Only a walking hero
        /// is stopped, so the joystick direction takes over from a click-to-move path; other move
        /// states continue.
        /// </summary>
        public static void OnJoyStickFire(float fAngle)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (core == null)
                return;

            CUnit unit = core.Account.CurHero;
            if (unit == null)
                return;

            unit.UnitAiMgr.HasJoyStick = true;
            unit.UnitAiMgr.IsJoyStickNow = true;
            unit.UnitAiMgr.JoyStickAngle = fAngle;

            if (unit.GetMoveState() == EMoveState.MOVE_STATE_WALK)
            {
                core.PathMgr.StopMove(unit, true);
            }
        }

        /// <summary>
        /// Does nothing when there is no hero or when the requested state is already current. While
        /// a skill-charge AI is running, only the state is recorded, and auto-play is neither
        /// started nor stopped. Otherwise EAPS_WITHSKILL starts auto-play with skills, any other
        /// non-NOAI state starts it without skills, and EAPS_NOAI stops it. Every branch past the
        /// early returns records the new state on the core.
        /// </summary>
        public static void ChangeAiStates(EAutoPlayState aiStates)
        {
            CCore core = CSingletonCore.Instance().Core;
            CUnit unit = core.Account.CurHero;
            if (unit == null)
                return;

            if (core.GetCurAiState() == aiStates)
                return;

            if (unit.UnitAiMgr.AiType == EAiType.EAT_SKILLCHARGE && unit.UnitAiMgr.SkillChargeAiCtrl != null)
            {
                core.SetCurAiState(aiStates);
                return;
            }

            if (aiStates != EAutoPlayState.EAPS_NOAI)
            {
				if (aiStates == EAutoPlayState.EAPS_WITHSKILL)
				{
					unit.UnitAiMgr.StartAutoPlay(true);
					core.SetCurAiState(aiStates);
				}
				else
				{
					unit.UnitAiMgr.StartAutoPlay(false);
					core.SetCurAiState(aiStates);
				}
            }
            else
            {
                unit.UnitAiMgr.StopAutoPlay();
                core.SetCurAiState(aiStates);
            }
        }

        /// <summary>
        /// With no move target, the hero's last move is recorded as a zero-length move at position.
        /// Otherwise the upload timer gets the current position, finalTarget and the target's speed
        /// and state.
        /// </summary>
        public static void SetUploadTarget(Vector2 position, RoleMove.MoveTargetStruct target, Vector2 finalTarget, bool isMoveByDir)
        {
            CCore core = CSingletonCore.Instance().Core;
            CUnit unit = core.Account.CurHero;
            if (unit == null)
                return;

            if (unit.UploadTimer == null)
                return;

            if (target == null)
            {
                unit.UploadTimer.SetLastMove(new CGeometry2D.CPoint(position.x, position.y), new CGeometry2D.CPoint(position.x, position.y));
                return;
            }

            if (isMoveByDir)
            {
                unit.UploadTimer.SetState(new CGeometry2D.CPoint(position.x, position.y), new CGeometry2D.CPoint(finalTarget.x, finalTarget.y), target.Speed, target.State);
            }
            else
            {
                unit.UploadTimer.SetState(new CGeometry2D.CPoint(position.x, position.y), new CGeometry2D.CPoint(finalTarget.x, finalTarget.y), target.Speed, target.State);
            }
        }


        /// <summary>
        /// These jump queries forward straight to the core's path manager, which keeps the jump
        /// count and recovery state.
        /// </summary>
        public static bool OnBeginJump()
        {
            CCore core = CSingletonCore.Instance().Core;
            return core.PathMgr.OnBeginJump();
        }

        public static int GetRemainJumpTimes()
        {
            CCore core = CSingletonCore.Instance().Core;
            return core.PathMgr.GetRemainJumpTimes();
        }

        public static float GetJumpRecoverRate()
        {
            CCore core = CSingletonCore.Instance().Core;
            return core.PathMgr.GetJumpRecoverRate();
        }

        public static float GetChangeHeroRemainRate(uint roleID)
        {
            CCore core = CSingletonCore.Instance().Core;
            return core.Account.GetChangeHeroRemainRate(roleID);
        }

        /// <summary>
        /// A null unit gets the default cold time from global config row 1. Otherwise the account's
        /// per-role cooldown for the unit's role ID is returned.
        /// </summary>
        public static int GetChangeHeroCD(CUnit pUnit)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (null == pUnit)
            {
                return core.TableMgr.GlobalTable.GetGlobalCfg((ushort)1).m_nChangeHeroColdTime;
            }
            return core.Account.GetChangeHeroCD(pUnit.RoleItem.ID);
        }

        /// <summary>
        /// Returns true when there is no scene or when the scene controller is not a
        /// CRoomSceneController, so only room scenes can report false.
        /// </summary>
        public static bool IsStartRegion()
        {
            CCore core = CSingletonCore.Instance().Core;

            if (core.Scene == null)
                return true;

            CRoomSceneController sceneController = core.Scene.SceneController as CRoomSceneController;
            if (sceneController == null)
                return true;

            return sceneController.IsStartRegion();
        }


        /// <summary>
        /// Collects the IDs of every equip config for part dwPart whose item has the same hero type
        /// as the role template, then returns them in descending order. For example, IDs 1001, 1003
        /// and 1002 come back as 1003, 1002, 1001. An unknown template or a match-free part gives
        /// an empty list, and equips whose item config is missing are skipped.
        /// </summary>
        public static List<uint> GetPartEquip(uint dwTemplateID, uint dwPart)
        {
            List<uint> l = new List<uint>();
            CCore core = CSingletonCore.Instance().Core;

            RoleTableCfg roleCfg = core.TableMgr.RoleTable.GetRoleTableCfg(dwTemplateID);
            if (roleCfg == null)
                return l;

            // Only entries for dwPart pass the filter, so this map holds at most one list.
            SortedDictionary<uint, List<uint>> _idList = new SortedDictionary<uint, List<uint>>();
            SortedDictionary<uint, EquipCfg> equipAll = core.TableMgr.EquipTable.GetAllEquipCfg();
            foreach (EquipCfg cfg in equipAll.Values)
            {
                if ((uint)cfg.m_eEquipPart != dwPart)
                {
                    continue;
                }

                ItemConf itemCfg = core.TableMgr.BaseItemTable.GetItemConf(cfg.m_dwEquipID);
                if (itemCfg == null)
                    continue;

                if (itemCfg.m_eHeroType != roleCfg.m_eHeroType)
                {
                    continue;
                }

                if (!_idList.ContainsKey((uint)cfg.m_eEquipPart))
                {
                    _idList.Add((uint)cfg.m_eEquipPart, new List<uint>());
                }

                _idList[(uint)cfg.m_eEquipPart].Add(cfg.m_dwEquipID);
            }

            foreach (var item in _idList.Values)
            {
                l.AddRange(item);
            }

            l.Sort();
            l.Reverse();//exams环境的装备界面右边的装备显示顺序是倒叙的

            return l;
        }

        public static System.DateTime GetDateTimeForUint32(uint dwTime)
        {
            return CSecTime.ToDateTime(dwTime);
        }

        public static void SendNewbieCard(string strCardID)
        {
            PtcC2MReq_NewbieCard oPtc = new PtcC2MReq_NewbieCard();
            oPtc.m_strCardID = strCardID;

            CCore core = CSingletonCore.Instance().Core;
            core.SendProtocol(oPtc, false);
        }

        /// <summary>
        /// Overwrites the unit's end-of-rush tick directly; a null role is ignored.
        /// </summary>
        public static void SetJumpEndTick(CUnit role, int newEndTick)
        {
            if (null != role)
            {
                role.m_nUnityEndRushTick = newEndTick;
            }
        }

        /// <summary>
        /// Marks the mission as started once the countdown ends; without a scene the call has no
        /// effect.
        /// </summary>
        public static void OnCountdownOver()
        {
            CCore core = CSingletonCore.Instance().Core;
            if (core.Scene != null)
                core.Scene.MissionStart = true;
        }


        /// <summary>
        /// Builds the drop display from the config: gold, yuanbao, and one item change per
        /// configured drop. Each item's amount is taken from m_wItemNumRand1 as stored, with no
        /// random roll here. A null config gives an empty BattleDropInfo instead of null.
        /// </summary>
        public static BattleDropInfo GetDropInfo(DropConf oDropConf)
        {
            BattleDropInfo oDropInfo = new BattleDropInfo();
            if (null == oDropConf)
            {
                return oDropInfo;
            }

            oDropInfo.m_nGold = oDropConf.m_nGold;
            oDropInfo.m_wYuanBao = oDropConf.m_wYuanBao;

            for (int i = 0; i < oDropConf.m_oVecDropsItem.Count; ++i)
            {
                ItemChangeInfo item = new ItemChangeInfo();
                item.m_dwItemID = oDropConf.m_oVecDropsItem[i].m_dwItemID;
                item.m_wItemDelta = oDropConf.m_oVecDropsItem[i].m_wItemNumRand1;
                oDropInfo.m_oItems.Add(item);
            }

            return oDropInfo;
        }

        /// <summary>
        /// Sends the guild boss failure message only in a scene whose map type is EMT_GUILD_BOSS;
        /// in any other scene, or with no scene, it sends nothing.
        /// </summary>
        public static void FailGuildBoss()
        {
            CCore core = CSingletonCore.Instance().Core;

            if (core.Scene == null)
                return;

            if (core.Scene.MapCfg.MapType != EMapType.EMT_GUILD_BOSS)
                return;

            PtcC2GReq_GuildBossFail oPtc = new PtcC2GReq_GuildBossFail();
            core.SendProtocol(oPtc, false);
        }
    }
}
