/*
 * Applies a server broadcast of unit positions to the client scene. UnMarshal fills
 * m_oMapPositionInfo from the stream, and Process walks it in ascending unit ID order. It skips
 * units that are not in the current scene, and skips the player's own hero unless the map logic
 * asks for self sync. For each remaining unit it snaps the unit to the server position when the
 * gap exceeds a limit supplied by Lua, then picks a move request from the unit kind, casting state
 * and server move state. Finally it sets the facing if the unit is standing.
 */
using OBBENOR;
using System;
using System.Collections.Generic;
using GameCore;
public class PtcG2CNtf_SyncUnitPosition : CProtocol
{
    /*
     * 广播服务器控制的unit的位置
     */
    public const uint PROTOCOL_TYPE = 126;

    /// <summary>
    /// Keyed by unit ID. Because it is a SortedDictionary, Process visits entries in ascending ID
    /// order. The constructor creates it, and Clear empties it without replacing it.
    /// </summary>
    public SortedDictionary<uint, PositionInfo> m_oMapPositionInfo; // 要广播的服务器控制的单位的位置;

    //args: pNetworkCallBack: the callback interface of network logic layer.
    //      dwTcpLinkID:      the tcp link ID through which this msg arrives.
    public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
	    CCore core = (CCore)pNetworkCallBack;
	    foreach (var kv in m_oMapPositionInfo){
	        
            uint unitID = kv.Key;
            var info = kv.Value;

	        // This is checked for each entry, so with no scene every entry is skipped one by one
	        // and the loop still runs to the end.
	        if (core.Scene == null)
	        {
	            continue;
	        }
	        CUnit unit = core.Scene.GetUnit(unitID);
            if (unit == null) continue;
	        

	        {
	            // The hero comparison only runs when CurHero is non-null. With no current hero,
	            // every unit takes the else branch and is made movable.
	            if (core.Account.CurHero != null && unitID == core.Account.CurHero.UnitID)
	            {
	                if (!core.Scene.MapLogic.m_bSyncSelfPosition)
	                {
	                    // 玩家通过摇杆自己控制不需要同步自己的位置
	                    continue;
	                }
	            }
	            else
	            {
	                unit.CanMove = true; //服务器同步位置的单位肯定能移动,这里允许移动是作为同步位置的一种技术手段
	            }


	            // Unlike the skips above, this returns from Process entirely, so entries later in
	            // ID order are not handled in this call.
	            if (unit.Core.Scene == null) 
	            {
	                return;
	            }

	            float distanceMax = 3f;
	            // The limit stays at 3 unless the Lua function returns at least one value. That
	            // value is unboxed as a double and then narrowed to float, so it has to come back
	            // as a double.
	            object[] rtnList =  core.CallLuaFunction("GetMaxSyncDistance");
                if (rtnList != null && rtnList.Length > 0)
                {
                    distanceMax = (float)(double)rtnList[0];
                }

                
	            float dis = (float)CGeometry2D.Distance(unit.Position.Coordinate, info.m_oPos);//同步距离大于最大同步距离才强制瞬移
                // Example with the default limit of 3: a unit at (0,0) with server position (4,0)
                // is 4 away, which is more than 3, so it is snapped. At (2,0) it is not snapped
                // and only the move requests below correct it. The point is built from X and Z, so
                // the 2D plane is X/Z.
                if (dis > distanceMax)
	            {
                    core.PathMgr.RequestSetPos(unit, new CGeometry2D.CPoint(info.m_oPos.m_fX, info.m_oPos.m_fZ));
	            }
                
				// && binds tighter than ||, so this reads as (NPC and bullet) or NeverStaticBlock.
				// Such units are sent straight to the target and skip all of the move-state
				// branches below.
				if (unit.UnitType == EUnitType.EUT_NPC && unit.NpcType == ENpcType.ENT_BULLET || unit.RoleItem.NeverStaticBlock)//子弹不会卡住,一定是直线移动到目标位置
				{
					unit.UnitAiMgr.MoveTo(info.m_oTarget.m_fX, info.m_oTarget.m_fZ);
				}
                else if (!unit.UnitAiMgr.IsCasting() || (unit.UnitAiMgr.IsCasting() && info.m_eMoveState == EMoveState.MOVE_STATE_SKILLCHARGE))
				{
                    // Reached only when the unit is not casting, or is casting while the server
                    // state is skill charge. A stand state or special status becomes a move: more
                    // than 0.5 from the target and not special gives a walk, otherwise the hitback
                    // state. For example, a standing unit 0.3 from its target gets a hitback move,
                    // and one 1.0 away gets a walk.
                    if (info.m_eMoveState == EMoveState.MOVE_STATE_STAND || unit.UnitAiMgr.IsInSpecialStatus())
					{
                        if (CGeometry2D.Distance(unit.Position.Coordinate, info.m_oTarget) > 0.5 && !unit.UnitAiMgr.IsInSpecialStatus())
						{	
                            core.PathMgr.RequestMove(unit, unit.Position.Coordinate, info.m_oTarget, EMoveState.MOVE_STATE_WALK, true);
                        }
						else
						{
                            core.PathMgr.RequestMove(unit, unit.Position.Coordinate, info.m_oTarget, EMoveState.MOVE_STATE_HITBACK, true);
						}
					} 
                    else if (info.m_eMoveState != EMoveState.MOVE_STATE_HITBACK 
                        && info.m_eMoveState != EMoveState.MOVE_STATE_HITFLY 
                        && info.m_eMoveState != EMoveState.MOVE_STATE_HITRUSH
                        && info.m_eMoveState != EMoveState.MOVE_STATE_HITFLOAT
                        && info.m_eMoveState != EMoveState.MOVE_STATE_HITDOWN)
                    {
                        // Server states hitback, hitfly, hitrush, hitfloat and hitdown match no
                        // branch here, so they issue no move request. Charge starts from the
                        // server position and passes false as the last flag, whereas the other
                        // RequestMove calls pass true.
                        if (info.m_eMoveState == EMoveState.MOVE_STATE_CHARGE)  // 以防玩家移动中锁敌，打断冲锋移动
                        {
                            {
                                core.PathMgr.RequestMove(unit, info.m_oPos, info.m_oTarget, info.m_eMoveState,false);
                            }
                        }
                        else if (info.m_bIsServerUnit && info.m_bIsNerverRotate == true) //如果是由服务器控制的单位，服务器又发送了移动方向并且不需要旋转
                        {
                            // A gap of 0.1 or less issues no request, so a unit already at its
                            // target is not sent a new move.
                            if (CGeometry2D.Distance(unit.Position.Coordinate, info.m_oTarget) > 0.1f) 
	                        {
		                        core.PathMgr.RequestMove(unit, info.m_oPos, info.m_oTarget, info.m_eMoveState, true);
	                        }
                        }
                        else 
                        {
                            // The fallback path starts moving toward the target from the unit's
                            // current position instead of from the server-reported position.
                            float dist = (float)CGeometry2D.Distance(unit.Position.Coordinate, info.m_oTarget);
                            if (dist > 0.1f) 
                            {
                                 core.PathMgr.RequestStartMove(unit, info.m_oTarget.m_fX, info.m_oTarget.m_fZ, info.m_eMoveState, null,true);
                            }
                        }
                    }
				}

                //服务器同步的unit静止状态下朝向由服务器确定，否则客户端自己旋转到目标方向
                if (unit.GetMoveState() == EMoveState.MOVE_STATE_STAND)
                {
                    core.PathMgr.RequestRotate(unit, info.m_fFaceTo);
                }

	        }
	    }
	}

	public PtcG2CNtf_SyncUnitPosition() : base(PROTOCOL_TYPE)
	{
		// Starts empty so that UnMarshal has a map to read into.
		m_oMapPositionInfo = new SortedDictionary<uint, PositionInfo>();
	}
	
	public override String GetName()
	{
		return "PtcG2CNtf_SyncUnitPosition";
	}

    public override ushort GetProfileLevel()
    {
        return 3;
    }

	public override void Clear()
	{
		m_oMapPositionInfo.Clear();
	}
	
	public override CData CreateData()
	{
		return new PtcG2CNtf_SyncUnitPosition();
	}
	
	public override CData Clone()
	{
		// Copies by round trip: this instance is written into a fresh stream, then read back into
		// a new instance from CreateData. The Marshal call must come before UnMarshal.
		COctetsStream _os_ = new COctetsStream();
		CData _clone_ = CreateData();
		_os_.Marshal(this);
		_os_.UnMarshal(_clone_);
		return _clone_;
	}

	//typeof(std::map<unsigned int,struct PositionInfo>,mutil
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.Marshal(m_oMapPositionInfo);
		return os;
	}
	
	//typeof(std::map<unsigned int,struct PositionInfo>,mutil
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		// This must read the same layout that Marshal writes, a single map from unit ID to
		// PositionInfo.
		_os_.UnMarshal(m_oMapPositionInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder) sb;
		_sb_.Marshal("PtcG2CNtf_SyncUnitPosition{");
		_sb_.Marshal("m_oMapPositionInfo = "); _sb_.Marshal(m_oMapPositionInfo);
		_sb_.Marshal("}");
		return sb;
	}
}
