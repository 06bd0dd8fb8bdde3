/*
 * Turns movement, rotation, knockback and stop requests for units into CMoveToEvent or
 * CStartMoveEvent objects and posts them to Core.EventHandler, after checking the unit's move
 * lock, the scene and the navigator. RequestMove clamps the destination with the navigator and
 * picks a speed from the move state. Every Request-Hit method ends in RequestHitAction, which
 * converts millisecond times, checks the direct path and sets the unit's lock duration.
 * LockUnitMove and UnlockUnitMove toggle CUnit.CanMove, which the move-request methods read as a
 * gate, and StopMove unlocks before posting a stand event. Move IDs come from a counter starting
 * at 1, and a jump counter allows two jumps whose last tick briefly blocks the hero's hit actions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using core.script;
using core.script.statement;
using core.script.function;
using core.unit;
using core.buff;
using core.skill;
namespace GameCore
{
	public class CPathmgr //路径管理器
	{
		//主要用途：封装下寻路选择
		
		public CCore Core { get { return CSingletonCore.Instance().Core; } }
		
		/// <summary>
		/// Next move ID; it starts at 1 and Init resets it to 1, so issued IDs are nonzero, while
		/// RequestMove returns 0 on failure and several events carry MoveID 0.
		/// </summary>
		private uint m_dwMoveIDGen	= 1;
        /// <summary>
        /// Jumps used since the recovery timer was started; OnBeginJump allows at most 2.
        /// </summary>
        private int m_nJumpedTimes = 0;

        /// <summary>
        /// Tick of the last jump, starting 10000 ms in the past so the hero's 100 ms check in
        /// RequestHitAction passes before any jump has happened.
        /// </summary>
        private int m_nLastJumpTick = System.Environment.TickCount - 10000;

        private bool m_bIsStopAllNpc = false;

        public bool IsStopAllNpc
        {
            get
            {
                return m_bIsStopAllNpc;
            }
            set
            {
                m_bIsStopAllNpc = value;
            }
        }

        /// <summary>
        /// The public setter lets other code reset the count that OnBeginJump and
        /// GetRemainJumpTimes read.
        /// </summary>
        public int JumpedTimes { get { return m_nJumpedTimes; } set { m_nJumpedTimes = value; } }
		
		public int           m_nTotalTimes = 0;
		
		public void Init()
		{
			m_dwMoveIDGen	= 1;
		}
		
		public void UnInit()
		{
		}
		
		private uint GetMoveID()
		{
			// Post-increment returns the current value and then advances, so the first call after
			// Init gives 1 and the next gives 2.
			return m_dwMoveIDGen++;
		}
		
		//请求一个Unit移动到某个地点
		public uint RequestMove(CUnit oUnit,
							    FloatVector3 startPos,
							    FloatVector3 endPos,
							    EMoveState rMoveState,
								bool bIsAround,
								float fXiShu = 1,
                                bool bIsNoBlock=false,
                                bool bIsDynamic=true,
                                bool bNoCrash=false)
		{
			// Every rejection returns 0; a nonzero move ID comes back only after an event has been
			// posted.
			if (oUnit == null)
				return 0;
			
			if (startPos == null || endPos == null )
				return 0;

            // The CanMove lock is checked only for units with an AI manager whose type is not
            // skill charge, and even a locked unit may still start a skill-charge or small-jump
            // move; units without an AI manager skip the check.
            if (oUnit.UnitAiMgr != null && oUnit.UnitAiMgr.AiType!=EAiType.EAT_SKILLCHARGE)
                if (!oUnit.CanMove && rMoveState != EMoveState.MOVE_STATE_SKILLCHARGE && rMoveState != EMoveState.MOVE_STATE_SMALLJUMP)
				    return 0;

            if (Core.Scene == null)
                return 0;
			// The ID is taken before the navigation and speed checks, so a request rejected below
			// still uses up an ID.
			uint moveId = GetMoveID();
			// With bIsNoBlock the destination is used as given, with no walkable clamp.
			if( !bIsNoBlock)
			{
				CNavigate nv = Core.Scene.GetNavigate();
				if ( nv == null )
					return 0;
				// Navigation works on the XZ plane: X maps to the point's x and Z to its y, and Y
				// is not used.
				CGeometry2D.CPoint dstPos = new CGeometry2D.CPoint(endPos.m_fX, endPos.m_fZ);
				CGeometry2D.CPoint srcPos = new CGeometry2D.CPoint(startPos.m_fX, startPos.m_fZ);
				CGeometry2D.CPoint newdst = dstPos;
				// For moves longer than 0.01 the destination is cut back to the farthest walkable
				// point on the line, and the result is written into the caller's endPos object, so
				// the caller also sees the clamped target.
				if ((newdst - srcPos).Length() > 0.01f)
				{
					newdst = nv.FindLongestWalkable(srcPos, newdst, bIsDynamic);
					endPos.m_fX = (float)newdst.x;
					endPos.m_fZ = (float)newdst.y;
				}
			}
			
			CMoveToEvent oMove = new CMoveToEvent(0, oUnit );
			oMove.FaceTo = oUnit.Position.FaceTo;
			// Small jumps use an event built with 1 instead of 0; it replaces the one above and
			// does not carry the FaceTo copied there.
			if (rMoveState == EMoveState.MOVE_STATE_SMALLJUMP)
				oMove = new CMoveToEvent(1, oUnit );
			oMove.MoveState = rMoveState;
			// The source comes from the unit's current coordinate; startPos only feeds the
			// walkable clamp, the facing checks and OnRequestMove.
			oMove.SrcPos = oUnit.Position.Coordinate;
			oMove.DstPos = endPos;
			oMove.MoveID = moveId;
            // Speed is base speed × fXiShu × UnitSpeedXiShu; charge and small jump use the roll
            // speed, every other state the run speed. For example, run speed 5, fXiShu 1 and
            // UnitSpeedXiShu 1.2 give 6.
            if (rMoveState == EMoveState.MOVE_STATE_CHARGE) 
            {
                oMove.Speed = oUnit.GetRollSpeed() * fXiShu * oUnit.UnitSpeedXiShu;            // 冲锋时的速度             

                // A charge also locks the unit with ELR_CHARGE, and the lock stays until
                // UnlockUnitMove clears CanMove again.
                LockUnitMove(oUnit.UnitID, ELockReason.ELR_CHARGE);
            }
            else if (rMoveState == EMoveState.MOVE_STATE_SMALLJUMP)
            {
                oMove.Speed = oUnit.GetRollSpeed() * fXiShu * oUnit.UnitSpeedXiShu;            // 小幅跳跃时的速度             
            }
           
            else
            {
                oMove.Speed = oUnit.GetRunSpeed() * fXiShu * oUnit.UnitSpeedXiShu;             // 模板里设置的平时速度
            }

			// If the possibly clamped target is within 0.05 of the start on both X and Z, the
			// facing is left alone; otherwise the event turns the unit, facing along start to end
			// unless bIsAround keeps the current angle.
			if (Math.Abs(endPos.m_fX - startPos.m_fX) < 0.05f && System.Math.Abs(endPos.m_fZ - startPos.m_fZ) < 0.05f)
			{
				oMove.ChangeAngle = false;
			}
			else
			{
				oMove.ChangeAngle = true;
				if (bIsAround == false)
				{
					CGeometry2D.CPoint VecFace = new CGeometry2D.CPoint(endPos.m_fX - startPos.m_fX, endPos.m_fZ - startPos.m_fZ);
					oMove.FaceTo = CGeometry2D.GetAngleByFaceVec(VecFace);//刷新面向角度
				}
			}
			
			// A move whose computed speed is zero posts nothing.
			if ( oMove.Speed == 0)
			{
				return 0;
			}
			if ( bNoCrash == true )
				oMove.NoCrash = true;
			
            if (rMoveState == EMoveState.MOVE_STATE_HITBACK)
            {
                // Knockback time is distance divided by speed, stored as both RunTime and
                // ActionTime; 3 units at speed 6 gives 0.5. At speeds of 0.1 or less both stay
                // unset.
                if (oMove.Speed > 0.1f)
                {
                    double fDis = CGeometry2D.Distance(oMove.SrcPos, oMove.DstPos);
                    float fTime = (float)fDis / oMove.Speed;
                    oMove.RunTime = fTime;
                    oMove.ActionTime = fTime;
                }
            }
            
			// The event is posted before the unit's own state is updated, and OnRequestMove
			// receives the clamped endPos and the final speed.
			Core.EventHandler.PostEvent(oMove );
			
			oUnit.SetMoveState(rMoveState);
			oUnit.OnRequestMove(startPos, endPos, rMoveState, oMove.Speed);
			
			return moveId;
		}
		
		//请求双击冲锋
		public bool RequestDoubleClickCharge(CUnit oUnit,
							FloatVector3 endPos)
		{
			if (oUnit == null)
				return false;

			if (oUnit.CanMove == false)
				return false;
			
			// Double-click charge takes the template RunSpeed directly, with no fXiShu or
			// UnitSpeedXiShu factor and no navigation clamp, and copies only X and Z of endPos
			// into a fresh vector.
			CMoveToEvent oMove = new CMoveToEvent(0, oUnit );
			oMove.MoveState = EMoveState.MOVE_STATE_DOUBLECLICK;
			oMove.SrcPos = oUnit.Position.Coordinate;
			oMove.DstPos = new FloatVector3();
			oMove.DstPos.m_fX = endPos.m_fX;
			oMove.DstPos.m_fZ = endPos.m_fZ;
			oMove.MoveID = 0;
			oMove.Speed = oUnit.UnitTemplate.RunSpeed;
			oMove.FaceTo = oUnit.Position.FaceTo;
			oMove.ChangeAngle = false;
			
			Core.EventHandler.PostEvent(oMove);
			return true;
		}
		
		//请求一个Unit移动到某个点
		public void RequestStartMove(CUnit oUnit,
							 float pox, float poy,
							 EMoveState rMoveState, FloatVector3 startPos = null, bool bNoCrash = false)
		{
            if (oUnit == null)
                return;

            if (oUnit.UnitAiMgr != null && oUnit.UnitAiMgr.AiType != EAiType.EAT_SKILLCHARGE)
                if (!oUnit.CanMove)
				    return;

            // Targets within 0.15 of the current position on both axes are ignored, so tiny moves
            // post no event.
            if (Math.Abs(oUnit.Position.Coordinate.m_fX - pox) < 0.15f && Math.Abs(oUnit.Position.Coordinate.m_fZ - poy) < 0.15f)
                return;

			CStartMoveEvent oMove = new CStartMoveEvent(0, oUnit );
			oMove.MoveState = rMoveState;
			oMove.DstPos = new FloatVector3();
			oMove.DstPos.m_fX = pox;
			oMove.DstPos.m_fZ = poy;
			// A null startPos is forwarded as null; otherwise only X and Z are copied into a new
			// vector, so later changes to the caller's object do not reach the event.
			if (startPos == null) //主角
			{
				oMove.StartPos = null;
			}
			else
			{
				oMove.StartPos = new FloatVector3();
				oMove.StartPos.m_fX = startPos.m_fX;
				oMove.StartPos.m_fZ = startPos.m_fZ;
			}

            // For skill charges the close bound comes from the charge AI controller when one
            // exists.
            if (rMoveState == EMoveState.MOVE_STATE_SKILLCHARGE)
            {
				if( oUnit.UnitAiMgr.SkillChargeAiCtrl != null )
					oMove.CloseBound = oUnit.UnitAiMgr.SkillChargeAiCtrl.CloseBound;
            }

			if ( bNoCrash == true )
				oMove.NoCrash = true;
			
			Core.EventHandler.PostEvent(oMove );
		}
		
		//转到指定角度
		public bool RequestRotate(CUnit oUnit, float ang, bool bForce = false)
		{
			if (oUnit == null)
				return false;

            if (oUnit.RoleItem.NeverRotate)
                return false;
			
			float angle = ang;
			// A request within 0.01 of the current facing posts nothing and returns false.
			if (Math.Abs(angle - oUnit.Position.FaceTo) < 0.01) //一般不会一转一小圈回到原处，适当增加就OK了
			{
				return false;
			}
			
			CMoveToEvent oMove = new CMoveToEvent(0, oUnit);
			oMove.MoveState = EMoveState.MOVE_STATE_ROTATE;
			oMove.ChangeAngle = true;
			oMove.FaceTo = angle;
            // ForceR passes bForce through to whatever handles the rotate event.
            oMove.ForceR = bForce;
			
			Core.EventHandler.PostEvent(oMove);
			return true;
		}
		
		//朝某个方向转[-179.99到180度]
		public bool RequestRotate(CUnit oUnit, CUnit targetUnit, bool bForce = false)//朝某个方向，Unit
		{
			if (oUnit == null)
				return false;
			if (targetUnit == null)
				return false;
			
			// Vector from this unit to the target on the XZ plane; a target 3 away on X and 4 on Z
			// gives length 5. Below 0.1 no turn is requested.
			CGeometry2D.CPoint pt = new CGeometry2D.CPoint(
				                   targetUnit.Position.Coordinate.m_fX - oUnit.Position.Coordinate.m_fX,
				                   targetUnit.Position.Coordinate.m_fZ - oUnit.Position.Coordinate.m_fZ);
			
			if (pt.Length() < 0.1f) //距离太近
				return false;
			float angel = CGeometry2D.GetAngleByFaceVec(pt);

            return RequestRotate(oUnit,angel, bForce);
			
		}

        /// <summary>
        /// fRunTime and fDuration arrive in milliseconds, and a null pos means stay in place. The
        /// method returns false when the hit is rejected or a path check fails, and true once an
        /// event is posted.
        /// </summary>
        private bool RequestHitAction(  CUnit oUnit, 
										CGeometry2D.CPoint pos,
                                        float fRunTime, 
										float fDuration, 
										EMoveState rMoveState,
										bool   crossNpc )
        {
            //XX TaoHuaMap出生点是随机，可能出生在地形不行走的地方，被击飞后就会出现飞出地形碰撞的情况
            if (oUnit.Scene != null && rMoveState == EMoveState.MOVE_STATE_HITBACK)
            {
				// On these map types the knockback target is replaced by the unit's own position,
				// so the unit is knocked back in place.
				if( oUnit.Scene.MapCfg.MapType == EMapType.EMT_TAOHUA ||
				    oUnit.Scene.MapCfg.MapType == EMapType.EMT_OFFLINE_ARENA||
				    oUnit.Scene.MapCfg.MapType == EMapType.EMT_ZHENGBA ||
				    oUnit.Scene.MapCfg.MapType == EMapType.EMT_REAL_ARENA ||
				    oUnit.Scene.MapCfg.MapType == EMapType.EMT_REAL_ZHENGBA )
				{
					pos = CGeometry2D.FloatV3ToPoint2(oUnit.Position.Coordinate);
				}
            }
            
            if (oUnit == null)
                return false;
            if (Core.Scene == null)
                return false;
            // The current hero cannot start a hit action within 100 ms of its last jump, whose
            // tick OnBeginJump records.
            if (oUnit.UnitID == Core.Account.CurHero.UnitID && (System.Environment.TickCount - m_nLastJumpTick) < 100)
                return false;
            // Converted to seconds here; for example, 500 becomes 0.5.
            fRunTime = fRunTime / 1000;
            fDuration = fDuration / 1000;

			// Every state except knockback locks movement with ELR_SKILL, and each failure path
			// below unlocks it again before returning false.
			if ( rMoveState != EMoveState.MOVE_STATE_HITBACK )
            	LockUnitMove( oUnit.UnitID, ELockReason.ELR_SKILL );

            float fMaxDis = 0f;
            CMoveToEvent eventMove = new CMoveToEvent(0,oUnit);
            eventMove.ActionTime = fRunTime;
            eventMove.MoveState = rMoveState;
			eventMove.SrcPos = oUnit.Position.Coordinate;
            eventMove.MoveID = GetMoveID();
            eventMove.RunTime = fDuration;
            eventMove.NoCrash = crossNpc;

			// Without a target the event stays at the source at zero speed; hit down and hit float
			// always take this path.
			if( pos == null )
			{
				eventMove.Speed = 0f;
				eventMove.DstPos = eventMove.SrcPos;
			}
			else
			{
				CGeometry2D.CPoint srcPos = CGeometry2D.FloatV3ToPoint2(oUnit.Position.Coordinate);
		        CGeometry2D.CPoint dstPos = pos;
		        fMaxDis = (float)CGeometry2D.Distance(srcPos, dstPos);


	            if (Core.Scene.GetNavigate() == null)
	            {
	                if (rMoveState != EMoveState.MOVE_STATE_HITBACK)
	                    UnlockUnitMove(oUnit.UnitID, ELockReason.ELR_SKILL);
	                return false;
	            }

	            List<CGeometry2D.CPoint> passList;
	            // Asks the navigator for a direct path capped at the requested distance; an empty
	            // result falls back to staying at the source.
	            Core.Scene.GetNavigate().FindDirectPath(srcPos, dstPos, out passList, fMaxDis, true);

	            if (passList == null || passList.Count == 0)
	            {
	                passList = new List<CGeometry2D.CPoint>();
	                passList.Add(srcPos);
	                dstPos = srcPos;
	            }
				// When the move is longer than 0.1 and the first path point lies 90 degrees or
				// more off the requested direction, the hit is dropped instead of sliding
				// sideways.
				if ( ( dstPos - srcPos ).Length()  > 0.1f )
				{
		            float fAngle = CGeometry2D.GetAngleByFaceVec(dstPos - srcPos);
		            float fAngle2 = CGeometry2D.GetAngleByFaceVec(passList[0] - srcPos);
		            //近直角判断
		            if ( Math.Abs( fAngle - fAngle2 ) >= 90f )
		            {
		                if (rMoveState != EMoveState.MOVE_STATE_HITBACK)
		                    UnlockUnitMove(oUnit.UnitID, ELockReason.ELR_SKILL);
		                return false;
		            }
				}
	            // Only the first path point becomes the destination, while speed uses the full
	            // straight-line distance to pos over the run time: 3 units in 0.5 s gives 6. Run
	            // times under 0.01 s cancel the movement.
	            eventMove.DstPos = CGeometry2D.Point2ToFloatV3(passList[0]);
	            if (fRunTime < 0.01f)
	            {
	                eventMove.Speed = 0f;
	                eventMove.DstPos = eventMove.SrcPos;
	            }
	            else
	            {
	                eventMove.Speed = fMaxDis / fRunTime;
	            }
	        }
            // Hit actions keep the current facing.
            eventMove.FaceTo = oUnit.Position.FaceTo;
            eventMove.ChangeAngle = false;

            Core.EventHandler.PostEvent(eventMove);

			// A knockback that arrives during hit down, float or fly still posts its event, but
			// leaves the move state and lock duration unchanged.
			if ( rMoveState == EMoveState.MOVE_STATE_HITBACK )
			{
				if ( oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITDOWN || oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLOAT || oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY )
				{
					return true;
				}
			}

            oUnit.SetMoveState(rMoveState);

            // Lock duration in milliseconds is duration × 1000 + 100; 0.8 s gives 900.
            oUnit.m_nLockDuration = ((int)(fDuration * 1000f) + 100);

            return true;
        }

        /// <summary>
        /// Returns false only when the role disallows knockback. During rush, fly or charge, or
        /// before the end time that RequestHitFly stored, it returns true without moving; the run
        /// time also serves as the duration.
        /// </summary>
        public bool RequestHitBack(CUnit oUnit, CGeometry2D.CPoint pos, float fRunTime, bool crossNpc = false)
        {
            if (!oUnit.RoleItem.AllowHitBackword)
                return false;
            if (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITRUSH)
                return true;
            if (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY)
                return true;
            if (oUnit.GetMoveState() == EMoveState.MOVE_STATE_CHARGE)
                return true;
            if (System.Environment.TickCount <= oUnit.m_nActionMoveEndTime)
                return true;
            return RequestHitAction(oUnit, pos, fRunTime, fRunTime, EMoveState.MOVE_STATE_HITBACK, crossNpc);
        }

        public bool RequestHitFly(CUnit oUnit, CGeometry2D.CPoint pos, float fRunTime, float fDuration, bool crossNpc = false)
        {
            if (!oUnit.RoleItem.AllowHitFly)
                return false;

            //XX击飞时要取消施法
			{
				// A hit fly cancels any skill being cast.
				ILearnedSkill skillComponent = oUnit.GetComponent( EUnitComponentType.LearnedSkill ) as ILearnedSkill;
				if( skillComponent != null )
					skillComponent.CancelSkill();
			}

			// The end time adds fRunTime as raw milliseconds before RequestHitAction converts it,
			// so 600 gives now + 600 ms; RequestHitBack is ignored until then.
			oUnit.m_nActionMoveEndTime = System.Environment.TickCount + (int)fRunTime;
            return RequestHitAction(oUnit, pos, fRunTime, fDuration, EMoveState.MOVE_STATE_HITFLY, crossNpc);
        }

		//摔死就不用移动，所以不要传位置了。
        public bool RequestHitDown(CUnit oUnit, float fRunTime, bool crossNpc = false)
        {
            if (!oUnit.RoleItem.AllowHitDown)
                return false;
            if (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY || oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLOAT)
                return true;//飞行和漂浮过程不能立刻切换成摔死，否则出现飞天一半下不来的情况
            ILearnedSkill skillComponent = oUnit.GetComponent( EUnitComponentType.LearnedSkill ) as ILearnedSkill;
			if( skillComponent != null )
				skillComponent.CancelSkill();
            // With no position the unit stays where it is in the hit-down state for fRunTime.
            return RequestHitAction(oUnit, null, fRunTime, fRunTime, EMoveState.MOVE_STATE_HITDOWN, crossNpc);
        }

        public bool RequestHitFloat(CUnit oUnit, float fRunTime, bool crossNpc = false)
        {
            if (!oUnit.RoleItem.AllowHitFloat)
                return false;
            if (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY)
                return true;//飞行过程不能切换为漂浮过程，否则会导致漂浮效果后直接摔在地上

            ILearnedSkill skillComponent = oUnit.GetComponent( EUnitComponentType.LearnedSkill ) as ILearnedSkill;
			if( skillComponent != null )
				skillComponent.CancelSkill();

            return RequestHitAction(oUnit, null, fRunTime, fRunTime, EMoveState.MOVE_STATE_HITFLOAT, crossNpc);
        }

        /// <summary>
        /// No role flag gates a rush; it is ignored, returning true, while the unit is flying, down
        /// or floating.
        /// </summary>
        public bool RequestHitRush(CUnit oUnit, CGeometry2D.CPoint pos, float fRunTime, bool crossNpc = false)
        {
            if (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY || oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITDOWN || oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLOAT)
                return true;
            return RequestHitAction(oUnit, pos, fRunTime, fRunTime, EMoveState.MOVE_STATE_HITRUSH, crossNpc);
        }

        /// <summary>
        /// Returns CancelSkill's result, or false when there is no scene, unit or skill component.
        /// </summary>
        public bool RequestAbortSkill(uint unitID)
        {
            if (Core.Scene == null)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("Core.Scene null");
                return false;
            }

            CUnit oUnit = Core.Scene.GetUnit(unitID);
            if (oUnit == null)
                return false;
            ILearnedSkill skillComponent = oUnit.GetComponent( EUnitComponentType.LearnedSkill ) as ILearnedSkill;
			if( skillComponent != null )
				return skillComponent.CancelSkill();

            return false;
        }

        /// <summary>
        /// Player input is forwarded only to the controller that matches the current AI type, and
        /// the auto-play controller does not receive isJoyOrClick.
        /// </summary>
        public void OnPlayerOperate(uint unitID, EMoveState ems, bool isJoyOrClick) 
        {
            if (Core.Scene == null)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("Core.Scene null");
                return;
            }

            CUnit oUnit = Core.Scene.GetUnit(unitID);
            if (oUnit == null || oUnit.UnitAiMgr == null)
                return;
            //          自动攻击
            if (oUnit.UnitAiMgr.AiType == EAiType.EAT_AUTOATTACK && oUnit.UnitAiMgr.AutoAttackAiCtrl != null) 
			{
                oUnit.UnitAiMgr.AutoAttackAiCtrl.OnPlayerOperate(ems, isJoyOrClick);
            }
            if (oUnit.UnitAiMgr.AiType == EAiType.EAT_AUTOPLAY && oUnit.UnitAiMgr.AutoPlayAiCtrl != null) 
			{
                oUnit.UnitAiMgr.AutoPlayAiCtrl.OnPlayerOperate(ems);
            }
           
        }
		
		public void LockUnitMove(uint unitID, ELockReason reason)//XX！！注意，这里只有CanMove设置为false，没有解除AI
		{
            if (Core == null)
                return;
            if (Core.Scene == null)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("Core.Scene null");
                return;
            }

			CUnit oUnit = Core.Scene.GetUnit( unitID );
			if( oUnit == null )
				return;

			// Both ticks are refreshed on every call, even when the unit is already locked;
			// StopMove and UnlockUnitMove compare TickCount against them.
			oUnit.m_nLockMoveTick = System.Environment.TickCount;
            oUnit.m_nUnityEndRushTick = oUnit.m_nLockMoveTick;
			
			if (oUnit.CanMove == false)
				return;
			
			oUnit.CanMove = false;
		}
		
		public void UnlockUnitMove(uint unitID, ELockReason reason)
		{
            if (Core == null)
                return;
            if (Core.Scene == null)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("Core.Scene null");
                return;
            }

			CUnit oUnit = Core.Scene.GetUnit( unitID );
			if( oUnit == null )
				return;

            // An already-movable unit returns here, skipping the hit-state stop and the AI timer.
            if (oUnit.CanMove == true)
                return;

            // A skill unlock during a hit state stops the unit and stands it only once TickCount
            // has passed the tick recorded by the last LockUnitMove.
            if (reason == ELockReason.ELR_SKILL)
            {
                if (oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITBACK || oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITDOWN 
                    || oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLOAT || oUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY)
                {
                    if (System.Environment.TickCount > oUnit.m_nUnityEndRushTick)
                    {
                        // If Core.PathMgr is this manager, StopMove finds the hit state. When 100
                        // ms have passed since the lock, it unlocks with ELR_STOP, which skips
                        // this branch, sets CanMove and starts the AI timer. Control then returns
                        // here to set STAND and repeat both steps; under 100 ms StopMove returns
                        // at once.
                        Core.PathMgr.StopMove(oUnit, true);
                        oUnit.SetMoveState(EMoveState.MOVE_STATE_STAND);
                    }
                }
            }
            oUnit.CanMove = true;
            if (oUnit.UnitAiMgr == null)
                return;
            // Units with an AI manager get its can-move timer started on every unlock that reaches
            // this point.
            oUnit.UnitAiMgr.StartCanMoveTimer();
		}
		
		public void RequestIdle(CUnit oUnit)
		{
			if ( oUnit == null )
				return ;
			// Idle is posted in place at zero speed and does not touch the move lock or the move
			// state.
			CMoveToEvent oMove = new CMoveToEvent(0, oUnit);
			oMove.MoveState = EMoveState.MOVE_STATE_IDLE;
			oMove.SrcPos = oUnit.Position.Coordinate;
			oMove.DstPos = oUnit.Position.Coordinate;
			oMove.FaceTo = oUnit.Position.FaceTo;
			oMove.MoveID = 0;
			oMove.Speed = 0;
			Core.EventHandler.PostEvent( oMove );
		}

        public void StopMove(CUnit oUnit, bool isUnlock = true)//XX,主角自动移动是采用StopMove来请求ai取消
        {
            if (oUnit == null)
                return;
            // Outside the four hit states the lock is always cleared. Inside them, a stop within
            // 100 ms of the last lock is dropped entirely, with no unlock and no stand event, so
            // it cannot cut a fresh hit short.
            if (oUnit.GetMoveState() != EMoveState.MOVE_STATE_HITBACK && oUnit.GetMoveState() != EMoveState.MOVE_STATE_HITDOWN
                    && oUnit.GetMoveState() != EMoveState.MOVE_STATE_HITFLOAT && oUnit.GetMoveState() != EMoveState.MOVE_STATE_HITFLY)
            {
                UnlockUnitMove(oUnit.UnitID, ELockReason.ELR_STOP);
            }
            else
            {
                //XX，通过单位时间判断来去掉上一步移动
                if ((System.Environment.TickCount - oUnit.m_nLockMoveTick) < 100)
                {
                    return;
                }
                UnlockUnitMove(oUnit.UnitID, ELockReason.ELR_STOP);
            }
			// The stand event targets the current position, so the unit halts where it is.
			CMoveToEvent oMove = new CMoveToEvent(0, oUnit );
			oMove.MoveState = EMoveState.MOVE_STATE_STAND;
			oMove.SrcPos = oUnit.Position.Coordinate;
			oMove.DstPos = oUnit.Position.Coordinate;
			oMove.FaceTo = oUnit.Position.FaceTo;
			oMove.MoveID = 0;
			oMove.Speed = 0;
			Core.EventHandler.PostEvent(oMove );

            oUnit.OnStopMove();
        }

        public bool OnBeginJump()
        {
            if (Core.Scene == null)
                return false;
            // At most two jumps are allowed, and the first one starts the recovery timer.
            if (m_nJumpedTimes >= 2)
                return false;

            if (m_nJumpedTimes == 0)
            {
                Core.PlayerAiTimer.m_pJumpTimeRecoverTimer.SetTick();
            }
            m_nJumpedTimes++;
            // Read by the hero's 100 ms hit check in RequestHitAction.
            m_nLastJumpTick = System.Environment.TickCount;

            return true;
        }

        public int GetRemainJumpTimes()
        {
            // Gives 2, 1 or 0; a count above 2 set through JumpedTimes makes it negative.
            return 2 - m_nJumpedTimes;
        }

        public float GetJumpRecoverRate()
        {
            if (m_nJumpedTimes == 0)
                return 1.0f;
            if (Core.Scene == null)
                return 0;           
            // Rate is (timer tick − scene remaining time) / 10000, so 5000 and 2000 give 0.3; with
            // no jumps it is 1, and with no scene 0.
            int costTime = Core.PlayerAiTimer.m_pJumpTimeRecoverTimer.GetTick() - Core.Scene.GetRemainTime();
            return costTime * 1.0f / 10000;
        }
	}
}
