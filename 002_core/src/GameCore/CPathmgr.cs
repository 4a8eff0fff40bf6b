/*
 * Turns movement, rotation, knockback and jump requests for scene units into move events posted to
 * the core's event handler, after checking each unit's movement lock, move state and the scene's
 * navigation data. The core comes from a singleton on every access, so this manager keeps no
 * reference of its own. A movement lock works in pairs: LockUnitMove clears CanMove and stamps the
 * time, and UnlockUnitMove or StopMove restores it. The knock states (hit back, down, float, fly)
 * get a 100 ms grace period before a stop can end them. The manager also counts up to two jumps
 * and starts a recovery timer at the first.
 */
namespace GameCore
{
    using core.skill;
    using core.unit;
    using System;
    using System.Collections.Generic;
    using CPoint = GameCore.CGeometry2D.CPoint;

    public class CPathmgr
    {
        /// <summary>
        /// Move IDs start at 1, and Init resets them to 1, so successful RequestMove results begin
        /// at 1, apart from its failure value 0.
        /// </summary>
        private uint m_dwMoveIDGen = 1;
        /// <summary>
        /// The number of jumps used, capped at 2 by OnBeginJump; the JumpedTimes setter lets other
        /// code change it.
        /// </summary>
        private int m_nJumpedTimes;
        /// <summary>
        /// Starts 10000 ms in the past, so the 100 ms after-jump guard in RequestHitAction does not
        /// block the hero right after creation.
        /// </summary>
        private int m_nLastJumpTick = (Environment.TickCount - 0x2710);
        private bool m_bIsStopAllNpc;
        public int m_nTotalTimes;

        public void Init()
        {
            this.m_dwMoveIDGen = 1;
        }

        /// <summary>
        /// Writes the current tick into both the lock tick and the end-rush tick, then clears
        /// CanMove. StopMove compares the lock tick with its 100 ms grace period, and
        /// UnlockUnitMove compares the end-rush tick.
        /// </summary>
        public void LockUnitMove(uint unitID, ELockReason reason)
        {
            if (this.Core != null)
            {
                if (this.Core.Scene != null)
                {
                    CUnit unit = this.Core.Scene.GetUnit(unitID);
                    if (unit != null)
                    {
                        unit.m_nLockMoveTick = Environment.TickCount;
                        unit.m_nUnityEndRushTick = unit.m_nLockMoveTick;
                        if (unit.CanMove)
                        {
                            unit.CanMove = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes the player's input to the AI controller that matches the unit's AI type,
        /// auto-attack or auto-play; other AI types ignore it.
        /// </summary>
        public void OnPlayerOperate(uint unitID, EMoveState ems, bool isJoyOrClick)
        {
            if (this.Core.Scene != null)
            {
                CUnit unit = this.Core.Scene.GetUnit(unitID);
                if ((unit != null) && (unit.UnitAiMgr != null))
                {
                    if ((unit.UnitAiMgr.AiType == EAiType.EAT_AUTOATTACK) && (unit.UnitAiMgr.AutoAttackAiCtrl != null))
                    {
                        unit.UnitAiMgr.AutoAttackAiCtrl.OnPlayerOperate(ems, isJoyOrClick);
                    }
                    if ((unit.UnitAiMgr.AiType == EAiType.EAT_AUTOPLAY) && (unit.UnitAiMgr.AutoPlayAiCtrl != null))
                    {
                        unit.UnitAiMgr.AutoPlayAiCtrl.OnPlayerOperate(ems);
                    }
                }
            }
        }

        /// <summary>
        /// True only when the unit exists, has a learned-skill component and that component's
        /// CancelSkill reports success.
        /// </summary>
        public bool RequestAbortSkill(uint unitID)
        {
            if (this.Core.Scene == null)
            {
                return false;
            }
            CUnit unit = this.Core.Scene.GetUnit(unitID);
            if (unit == null)
            {
                return false;
            }
            LearnedSkill skill = unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            return ((skill != null) && skill.CancelSkill());
        }

        /// <summary>
        /// Posts a double-click move toward endPos at the template run speed, copying only the X
        /// and Z of endPos. There is no navigation clamp, no move ID and no speed factor, unlike
        /// RequestMove.
        /// </summary>
        public bool RequestDoubleClickCharge(CUnit oUnit, FloatVector3 endPos)
        {
            if (oUnit == null)
            {
                return false;
            }
            if (!oUnit.CanMove)
            {
                return false;
            }
            CMoveToEvent event2 = new CMoveToEvent(0, oUnit);
            event2.MoveState = EMoveState.MOVE_STATE_DOUBLECLICK;
            event2.SrcPos = oUnit.Position.Coordinate;
            event2.DstPos = new FloatVector3();
            event2.DstPos.m_fX = endPos.m_fX;
            event2.DstPos.m_fZ = endPos.m_fZ;
            event2.MoveID = 0;
            event2.Speed = oUnit.UnitTemplate.RunSpeed;
            event2.FaceTo = oUnit.Position.FaceTo;
            event2.ChangeAngle = false;
            this.Core.EventHandler.PostEvent(event2);
            return true;
        }

        /// <summary>
        /// Shared body of the hit requests. Times arrive in milliseconds and are converted to
        /// seconds: fRunTime 500 over a straight distance of 3 gives speed 3 / 0.5 = 6. A null pos
        /// keeps the unit in place with speed 0. Every state except hit back locks movement for
        /// ELR_SKILL first and unlocks it on each failure path, so a refused request does not leave
        /// the unit locked.
        /// </summary>
        private bool RequestHitAction(CUnit oUnit, CPoint pos, float fRunTime, float fDuration, EMoveState rMoveState, bool crossNpc)
        {
            // On maps flagged with no hit back, the target becomes the unit's own position, so the
            // hit back still plays but covers no distance.
            if (((oUnit.Scene != null) && (rMoveState == EMoveState.MOVE_STATE_HITBACK)) && oUnit.Scene.MapLogic.m_bNoHitBack)
            {
                pos = CGeometry2D.FloatV3ToPoint2(oUnit.Position.Coordinate);
            }
            if (oUnit == null)
            {
                return false;
            }
            if (this.Core.Scene == null)
            {
                return false;
            }
            // The current hero ignores hit actions within 100 ms of its last jump.
            if (((this.Core.Account.CurHero != null) && (oUnit.UnitID == this.Core.Account.CurHero.UnitID)) && ((Environment.TickCount - this.m_nLastJumpTick) < 100))
            {
                return false;
            }
            fRunTime /= 1000f;
            fDuration /= 1000f;
            if (rMoveState != EMoveState.MOVE_STATE_HITBACK)
            {
                this.LockUnitMove(oUnit.UnitID, ELockReason.ELR_SKILL);
            }
            float num2 = 0f;
            CMoveToEvent event2 = new CMoveToEvent(0, oUnit);
            event2.ActionTime = fRunTime;
            event2.MoveState = rMoveState;
            event2.SrcPos = oUnit.Position.Coordinate;
            event2.MoveID = this.GetMoveID();
            event2.RunTime = fDuration;
            event2.NoCrash = crossNpc;
            if (pos == null)
            {
                event2.Speed = 0f;
                event2.DstPos = event2.SrcPos;
            }
            else
            {
                CPoint item = CGeometry2D.FloatV3ToPoint2(oUnit.Position.Coordinate);
                CPoint point2 = pos;
                num2 = (float) CGeometry2D.Distance(item, point2);
                if (this.Core.Scene.GetNavigate() == null)
                {
                    if (rMoveState != EMoveState.MOVE_STATE_HITBACK)
                    {
                        this.UnlockUnitMove(oUnit.UnitID, ELockReason.ELR_SKILL);
                    }
                    return false;
                }
                List<CPoint> pstResult = null;
                // When the direct path comes back empty, the target collapses onto the start
                // point, so the unit stays put and the angle check below is skipped.
                this.Core.Scene.GetNavigate().FindDirectPath(item, point2, out pstResult, num2, true);
                if ((pstResult == null) || (pstResult.Count == 0))
                {
                    pstResult = new List<CPoint>();
                    pstResult.Add(item);
                    point2 = item;
                }
                // Fails when the direction to the first path point differs from the requested
                // direction by 90 or more, as measured by GetAngleByFaceVec.
                if ((point2 - item).Length() > 0.1f)
                {
                    float angleByFaceVec = CGeometry2D.GetAngleByFaceVec(point2 - item);
                    float num7 = CGeometry2D.GetAngleByFaceVec(pstResult[0] - item);
                    if (Math.Abs((float) (angleByFaceVec - num7)) >= 90f)
                    {
                        if (rMoveState != EMoveState.MOVE_STATE_HITBACK)
                        {
                            this.UnlockUnitMove(oUnit.UnitID, ELockReason.ELR_SKILL);
                        }
                        return false;
                    }
                }
                // The destination is the first path point, but the speed uses the straight
                // distance to the requested pos.
                event2.DstPos = CGeometry2D.Point2ToFloatV3(pstResult[0]);
                // A run time under 0.01 s, meaning under 10 ms as passed in, cancels the movement
                // and keeps the unit in place.
                if (fRunTime < 0.01f)
                {
                    event2.Speed = 0f;
                    event2.DstPos = event2.SrcPos;
                }
                else
                {
                    event2.Speed = num2 / fRunTime;
                }
            }
            event2.FaceTo = oUnit.Position.FaceTo;
            event2.ChangeAngle = false;
            this.Core.EventHandler.PostEvent(event2);
            // A hit back on a unit that is already down, floating or flying still posts its event,
            // but keeps that state and its lock duration.
            if ((rMoveState == EMoveState.MOVE_STATE_HITBACK) && (((oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITDOWN) || (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLOAT)) || (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY)))
            {
                return true;
            }
            oUnit.SetMoveState(rMoveState);
            // The lock lasts the full duration in ms plus 100, so fDuration 800 gives 900.
            oUnit.m_nLockDuration = ((int) (fDuration * 1000f)) + 100;
            return true;
        }

        /// <summary>
        /// Returns false only when the role item forbids hit back. A unit that is rushing, flying,
        /// charging or still inside the action-move window set by RequestHitFly gets true with
        /// nothing done. The run time also serves as the duration.
        /// </summary>
        public bool RequestHitBack(CUnit oUnit, CPoint pos, float fRunTime, bool crossNpc = false)
        {
            if (!oUnit.RoleItem.AllowHitBackword)
            {
                return false;
            }
            if (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITRUSH)
            {
                return true;
            }
            if (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY)
            {
                return true;
            }
            if (oUnit.GetMoveState() == EMoveState.MOVE_STATE_CHARGE)
            {
                return true;
            }
            if (Environment.TickCount <= oUnit.m_nActionMoveEndTime)
            {
                return true;
            }
            return this.RequestHitAction(oUnit, pos, fRunTime, fRunTime, EMoveState.MOVE_STATE_HITBACK, crossNpc);
        }

        /// <summary>
        /// Knocks the unit down in place. A unit already flying or floating is left alone and gets
        /// true, and a rushing unit is stopped first.
        /// </summary>
        public bool RequestHitDown(CUnit oUnit, float fRunTime, bool crossNpc = false)
        {
            if (!oUnit.RoleItem.AllowHitDown)
            {
                return false;
            }
            if ((oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY) || (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLOAT))
            {
                return true;
            }
            if (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITRUSH)
            {
                this.StopMove(oUnit, true);
            }
            return this.RequestHitAction(oUnit, null, fRunTime, fRunTime, EMoveState.MOVE_STATE_HITDOWN, crossNpc);
        }

        /// <summary>
        /// Works like RequestHitDown but for floating; only a flying unit is left alone with true.
        /// </summary>
        public bool RequestHitFloat(CUnit oUnit, float fRunTime, bool crossNpc = false)
        {
            if (!oUnit.RoleItem.AllowHitFloat)
            {
                return false;
            }
            if (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY)
            {
                return true;
            }
            if (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITRUSH)
            {
                this.StopMove(oUnit, true);
            }
            return this.RequestHitAction(oUnit, null, fRunTime, fRunTime, EMoveState.MOVE_STATE_HITFLOAT, crossNpc);
        }

        /// <summary>
        /// Sets the action-move end time to now plus fRunTime ms before the hit action runs, so
        /// RequestHitBack skips hits for that long.
        /// </summary>
        public bool RequestHitFly(CUnit oUnit, CPoint pos, float fRunTime, float fDuration, bool crossNpc = false)
        {
            if (!oUnit.RoleItem.AllowHitFly)
            {
                return false;
            }
            oUnit.m_nActionMoveEndTime = Environment.TickCount + ((int) fRunTime);
            return this.RequestHitAction(oUnit, pos, fRunTime, fDuration, EMoveState.MOVE_STATE_HITFLY, crossNpc);
        }

        /// <summary>
        /// A rush is skipped, with true, while the unit is flying, down or floating.
        /// </summary>
        public bool RequestHitRush(CUnit oUnit, CPoint pos, float fRunTime, bool crossNpc = false)
        {
            if (((oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY) || (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITDOWN)) || (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLOAT))
            {
                return true;
            }
            return this.RequestHitAction(oUnit, pos, fRunTime, fRunTime, EMoveState.MOVE_STATE_HITRUSH, crossNpc);
        }

        /// <summary>
        /// Returns the new move ID, or 0 when the move is refused. A unit with an AI manager
        /// outside skill-charge mode must have CanMove set, unless the state is skill charge or
        /// small jump; units without an AI manager are not checked. An ID is drawn before the
        /// navigation and speed checks, so a refused move can still consume one.
        /// </summary>
        public uint RequestMove(CUnit oUnit, FloatVector3 startPos, FloatVector3 endPos, EMoveState rMoveState, bool bIsAround, float fXiShu = 1f, bool bIsNoBlock = false, bool bIsDynamic = true, bool bNoCrash = false)
        {
            if (oUnit == null)
            {
                return 0;
            }
            if ((startPos == null) || (endPos == null))
            {
                return 0;
            }
            if (((oUnit.UnitAiMgr != null) && (oUnit.UnitAiMgr.AiType != EAiType.EAT_SKILLCHARGE)) && (!oUnit.CanMove && ((rMoveState != EMoveState.MOVE_STATE_SKILLCHARGE) && (rMoveState != EMoveState.MOVE_STATE_SMALLJUMP))))
            {
                return 0;
            }
            if (this.Core.Scene == null)
            {
                return 0;
            }
            uint moveID = this.GetMoveID();
            // Unless bIsNoBlock is set, endPos is clamped to the farthest walkable point from
            // startPos, written into the caller's endPos object. Moves of 0.01 or less skip the
            // search.
            if (!bIsNoBlock)
            {
                CNavigate navigate = this.Core.Scene.GetNavigate();
                if (navigate == null)
                {
                    return 0;
                }
                CPoint target = new CPoint((double) endPos.m_fX, (double) endPos.m_fZ);
                CPoint start = new CPoint((double) startPos.m_fX, (double) startPos.m_fZ);
                CPoint pOut = target;
                if ((pOut - start).Length() > 0.01f)
                {
                    pOut = navigate.FindLongestWalkable(start, pOut, bIsDynamic);
                    endPos.m_fX = (float) pOut.x;
                    endPos.m_fZ = (float) pOut.y;
                }
            }
            CMoveToEvent event2 = new CMoveToEvent(0, oUnit);
            event2.FaceTo = oUnit.Position.FaceTo;
            if (rMoveState == EMoveState.MOVE_STATE_SMALLJUMP)
            {
                event2 = new CMoveToEvent(1, oUnit);
            }
            event2.MoveState = rMoveState;
            event2.SrcPos = oUnit.Position.Coordinate;
            event2.DstPos = endPos;
            event2.MoveID = moveID;
            // Charge and small jump use roll speed and everything else uses run speed, each scaled
            // by fXiShu and the unit's own factor: run speed 5 times 1.5 times 1 gives 7.5. A
            // charge also locks the unit for ELR_CHARGE.
            if (rMoveState == EMoveState.MOVE_STATE_CHARGE)
            {
                event2.Speed = (oUnit.GetRollSpeed() * fXiShu) * oUnit.UnitSpeedXiShu;
                this.LockUnitMove(oUnit.UnitID, ELockReason.ELR_CHARGE);
            }
            else if (rMoveState == EMoveState.MOVE_STATE_SMALLJUMP)
            {
                event2.Speed = (oUnit.GetRollSpeed() * fXiShu) * oUnit.UnitSpeedXiShu;
            }
            else
            {
                event2.Speed = (oUnit.GetRunSpeed() * fXiShu) * oUnit.UnitSpeedXiShu;
            }
            // A move under 0.05 on both axes keeps the current facing. Otherwise the unit turns
            // toward the destination, unless bIsAround keeps its facing while it moves.
            if ((Math.Abs((float) (endPos.m_fX - startPos.m_fX)) < 0.05f) && (Math.Abs((float) (endPos.m_fZ - startPos.m_fZ)) < 0.05f))
            {
                event2.ChangeAngle = false;
            }
            else
            {
                event2.ChangeAngle = true;
                if (!bIsAround)
                {
                    CPoint pOut = new CPoint((double) (endPos.m_fX - startPos.m_fX), (double) (endPos.m_fZ - startPos.m_fZ));
                    event2.FaceTo = CGeometry2D.GetAngleByFaceVec(pOut);
                }
            }
            // A zero speed refuses the move with 0 before anything is posted.
            if (event2.Speed == 0f)
            {
                return 0;
            }
            if (bNoCrash)
            {
                event2.NoCrash = true;
            }
            // For hit back, the run and action times are distance over speed, so 3 at speed 6
            // gives 0.5. Speeds of 0.1 or less leave both times unset.
            if (rMoveState == EMoveState.MOVE_STATE_HITBACK)
            {
                if (event2.Speed > 0.1f)
                {
                    double num = CGeometry2D.Distance(event2.SrcPos, event2.DstPos);
                    float num2 = ((float) num) / event2.Speed;
                    event2.RunTime = num2;
                    event2.ActionTime = num2;
                }
            }
            this.Core.EventHandler.PostEvent(event2);
            oUnit.SetMoveState(rMoveState);
            if ((oUnit.m_dwMoveProfileCount % 10) == 0)
            {
                oUnit.m_dwMoveProfileCount += 1;
            }
            // The unit is told the final end position, which may have been clamped, and the final
            // speed.
            oUnit.OnRequestMove(startPos, endPos, rMoveState, event2.Speed);
            return moveID;
        }

        /// <summary>
        /// Places the unit directly at pos through a start-move event marked IsSet. Does nothing
        /// when the scene has no navigation or when GetIndexIfNoBlock returns null for pos.
        /// </summary>
        public void RequestSetPos(CUnit oUnit, CPoint pos)
        {
            if (oUnit != null)
            {
                CNavigate navigate = this.Core.Scene.GetNavigate();
                if (navigate != null)
                {
                    if (navigate.GetIndexIfNoBlock(pos, true) != null)
                    {
                        CStartMoveEvent event2 = new CStartMoveEvent(0, oUnit);
                        event2.DstPos = new FloatVector3();
                        event2.DstPos.m_fX = (float) pos.x;
                        event2.DstPos.m_fZ = (float) pos.y;
                        event2.IsSet = true;
                        this.Core.EventHandler.PostEvent(event2);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without posting when the unit never rotates, or when the angle is within
        /// 0.01 of the current facing. bForce is passed on as ForceR.
        /// </summary>
        public bool RequestRotate(CUnit oUnit, float ang, bool bForce = false)
        {
            if (oUnit == null)
            {
                return false;
            }
            if (oUnit.RoleItem.NeverRotate)
            {
                return false;
            }
            float faceTo = ang;
            if (Math.Abs((float) (faceTo - oUnit.Position.FaceTo)) < 0.01)
            {
                return false;
            }
            CMoveToEvent event2 = new CMoveToEvent(0, oUnit);
            event2.MoveState = EMoveState.MOVE_STATE_ROTATE;
            event2.ChangeAngle = true;
            event2.FaceTo = faceTo;
            event2.ForceR = bForce;
            this.Core.EventHandler.PostEvent(event2);
            return true;
        }

        /// <summary>
        /// Faces the unit toward the target on the X–Z plane. Units closer than 0.1 give no usable
        /// direction and return false.
        /// </summary>
        public bool RequestRotate(CUnit oUnit, CUnit targetUnit, bool bForce = false)
        {
            if (oUnit == null)
            {
                return false;
            }
            if (targetUnit == null)
            {
                return false;
            }
            CPoint p = new CPoint((double) (targetUnit.Position.Coordinate.m_fX - oUnit.Position.Coordinate.m_fX), (double) (targetUnit.Position.Coordinate.m_fZ - oUnit.Position.Coordinate.m_fZ));
            if (p.Length() < 0.1f)
            {
                return false;
            }
            float angleByFaceVec = CGeometry2D.GetAngleByFaceVec(p);
            return this.RequestRotate(oUnit, angleByFaceVec, bForce);
        }

        /// <summary>
        /// Applies the same movement gate as RequestMove, stated positively, then skips
        /// destinations within 0.15 on both axes. startPos is copied into a new vector holding only
        /// X and Z, so the event does not share the caller's object. Posts no move ID and returns
        /// nothing.
        /// </summary>
        public void RequestStartMove(CUnit oUnit, float pox, float poy, EMoveState rMoveState, FloatVector3 startPos = null, bool bNoCrash = false)
        {
            if (oUnit != null)
            {
                if (((oUnit.UnitAiMgr == null) || (oUnit.UnitAiMgr.AiType == EAiType.EAT_SKILLCHARGE)) || oUnit.CanMove)
                {
                    if ((Math.Abs((float) (oUnit.Position.Coordinate.m_fX - pox)) >= 0.15f) || (Math.Abs((float) (oUnit.Position.Coordinate.m_fZ - poy)) >= 0.15f))
                    {
                        CStartMoveEvent event2 = new CStartMoveEvent(0, oUnit);
                        event2.MoveState = rMoveState;
                        event2.DstPos = new FloatVector3();
                        event2.DstPos.m_fX = pox;
                        event2.DstPos.m_fZ = poy;
                        if (startPos == null)
                        {
                            event2.StartPos = null;
                        }
                        else
                        {
                            event2.StartPos = new FloatVector3();
                            event2.StartPos.m_fX = startPos.m_fX;
                            event2.StartPos.m_fZ = startPos.m_fZ;
                        }
                        // In the skill-charge state, the close bound comes from the unit's
                        // skill-charge controller when it has one.
                        if ((rMoveState == EMoveState.MOVE_STATE_SKILLCHARGE) && (oUnit.UnitAiMgr.SkillChargeAiCtrl != null))
                        {
                            event2.CloseBound = oUnit.UnitAiMgr.SkillChargeAiCtrl.CloseBound;
                        }
                        if (bNoCrash)
                        {
                            event2.NoCrash = true;
                        }
                        this.Core.EventHandler.PostEvent(event2);
                        if ((oUnit.m_dwMoveProfileCount % 10) == 0)
                        {
                            oUnit.m_dwMoveProfileCount += 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Posts an idle event at the current position and facing, with speed 0 and no move ID; the
        /// lock and the move state are not touched here.
        /// </summary>
        public void RequestIdle(CUnit oUnit)
        {
            if (oUnit != null)
            {
                CMoveToEvent event2 = new CMoveToEvent(0, oUnit);
                event2.MoveState = EMoveState.MOVE_STATE_IDLE;
                event2.SrcPos = oUnit.Position.Coordinate;
                event2.DstPos = oUnit.Position.Coordinate;
                event2.FaceTo = oUnit.Position.FaceTo;
                event2.MoveID = 0;
                event2.Speed = 0f;
                this.Core.EventHandler.PostEvent(event2);
            }
        }

        /// <summary>
        /// Ends movement by posting a stand event at the current position, then calls OnStopMove.
        /// In a knock state, a stop within 100 ms of the last lock returns with no effect, so a
        /// knock that has just started is not cut short.
        /// </summary>
        public void StopMove(CUnit oUnit, bool isUnlock = true)
        {
            if (oUnit != null)
            {
                if (((oUnit.GetMoveState() != EMoveState.MOVE_STATE_HITBACK) && (oUnit.GetMoveState() != EMoveState.MOVE_STATE_HITDOWN)) && ((oUnit.GetMoveState() != EMoveState.MOVE_STATE_HITFLOAT) && (oUnit.GetMoveState() != EMoveState.MOVE_STATE_HITFLY)))
                {
                    this.UnlockUnitMove(oUnit.UnitID, ELockReason.ELR_STOP);
                }
                else
                {
                    if ((Environment.TickCount - oUnit.m_nLockMoveTick) < 100)
                    {
                        return;
                    }
                    this.UnlockUnitMove(oUnit.UnitID, ELockReason.ELR_STOP);
                }
                CMoveToEvent event2 = new CMoveToEvent(0, oUnit);
                event2.MoveState = EMoveState.MOVE_STATE_STAND;
                event2.SrcPos = oUnit.Position.Coordinate;
                event2.DstPos = oUnit.Position.Coordinate;
                event2.FaceTo = oUnit.Position.FaceTo;
                event2.MoveID = 0;
                event2.Speed = 0f;
                this.Core.EventHandler.PostEvent(event2);
                oUnit.OnStopMove();
            }
        }

        public void UnInit()
        {
        }

        /// <summary>
        /// Only acts on a locked unit. An ELR_STOP during a knock state past the end-rush tick first
        /// clears the lock, then forces a stand through StopMove, which re-enters this method.
        /// </summary>
        public void UnlockUnitMove(uint unitID, ELockReason reason)
        {
            if (this.Core != null)
            {
                if (this.Core.Scene != null)
                {
                    CUnit unit = this.Core.Scene.GetUnit(unitID);
                    if (unit != null)
                    {
                        if (!unit.CanMove)
                        {
                            if (reason == ELockReason.ELR_STOP)
                            {
                                if (((unit.GetMoveState() == EMoveState.MOVE_STATE_HITBACK) || (unit.GetMoveState() == EMoveState.MOVE_STATE_HITDOWN)) || ((unit.GetMoveState() == EMoveState.MOVE_STATE_HITFLOAT) || (unit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY)))
                                {
                                    // Once the end-rush tick stamped by LockUnitMove has passed,
                                    // the unit is freed first, so the unlock inside the nested
                                    // StopMove returns at once and ends the recursion. That
                                    // StopMove either posts a stand event or returns early within
                                    // its grace period, and the state is set to standing either
                                    // way.
                                    if (Environment.TickCount > unit.m_nUnityEndRushTick)
                                    {
                                        unit.CanMove = true;
                                        this.Core.PathMgr.StopMove(unit, true);
                                        unit.SetMoveState(EMoveState.MOVE_STATE_STAND);
                                    }
                                }
                            }
                            // Every reason ends here: a locked unit is freed and its AI can-move
                            // timer is restarted, while an unlocked unit is left untouched.
                            unit.CanMove = true;
                            if (unit.UnitAiMgr != null)
                            {
                                unit.UnitAiMgr.StartCanMoveTimer();
                            }
                        }
                    }
                }
            }
        }

        private uint GetMoveID()
        {
            return this.m_dwMoveIDGen++;
        }

        /// <summary>
        /// Allows two jumps. The first one starts the recovery timer, and each successful jump
        /// records the tick used by RequestHitAction's 100 ms guard.
        /// </summary>
        public bool OnBeginJump()
        {
            if (this.Core.Scene == null)
            {
                return false;
            }
            if (this.m_nJumpedTimes >= 2)
            {
                return false;
            }
            if (this.m_nJumpedTimes == 0)
            {
                this.Core.PlayerAiTimer.m_pJumpTimeRecoverTimer.SetTick();
            }
            this.m_nJumpedTimes += 1;
            this.m_nLastJumpTick = Environment.TickCount;
            return true;
        }

        /// <summary>
        /// The jumps left, for example 1 after one jump.
        /// </summary>
        public int GetRemainJumpTimes()
        {
            return (2 - this.m_nJumpedTimes);
        }

        /// <summary>
        /// Returns 1 when no jump is used. Otherwise it returns the time since the recovery timer
        /// was set divided by 10000, so 2500 elapsed gives 0.25. A frame time at or before the
        /// timer tick returns 0, which also keeps the uint subtraction from wrapping.
        /// </summary>
        public float GetJumpRecoverRate()
        {
            if (this.m_nJumpedTimes == 0)
            {
                return 1f;
            }
            if (this.Core.Scene == null)
            {
                return 0f;
            }
            if (this.Core.FrameBeginTime <= this.Core.PlayerAiTimer.m_pJumpTimeRecoverTimer.GetTick())
            {
                return 0f;
            }
            uint num = this.Core.FrameBeginTime - this.Core.PlayerAiTimer.m_pJumpTimeRecoverTimer.GetTick();
            return ((float) num) / 10000f;
        }

        /// <summary>
        /// Read from the singleton on every access; LockUnitMove and UnlockUnitMove check it for
        /// null.
        /// </summary>
        public CCore Core
        {
            get
            {
                return CSingletonCore.Instance().Core;
            }
        }

        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        public bool IsStopAllNpc
        {
            get
            {
                return this.m_bIsStopAllNpc;
            }
            set
            {
                this.m_bIsStopAllNpc = value;
            }
        }

        public int JumpedTimes
        {
            get
            {
                return this.m_nJumpedTimes;
            }
            set
            {
                this.m_nJumpedTimes = value;
            }
        }
    }
}
