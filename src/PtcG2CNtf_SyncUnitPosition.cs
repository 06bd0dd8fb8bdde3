/*
 * Applies a server notification of unit positions, keyed by unit ID, to units in the current
 * scene. UnMarshal fills the dictionary, and Process walks it in ascending key order. Process
 * skips an entry when there is no scene, when the entry is for the local current hero outside
 * three map types, or when the unit is not found. It stops the whole loop if the found unit's core
 * has no scene. For each remaining entry it picks a move request through PathMgr based on bullet
 * type, casting state, move state and distance, then sends a rotate request if the unit is
 * standing.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// 玩家移动位置信息通知
/// </summary>
public class PtcG2CNtf_SyncUnitPosition : CProtocol
{
    public const uint PROTOCOL_TYPE = 126; 
    /// <summary>
    /// Keyed by unit ID: Process looks each key up with Scene.GetUnit.
    /// </summary>
    public SortedDictionary< uint, PositionInfo > m_oMapPositionInfo;
    
    public PtcG2CNtf_SyncUnitPosition() : base(PROTOCOL_TYPE)
    {
        m_oMapPositionInfo = new SortedDictionary< uint, PositionInfo >();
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
        COctetsStream stream = new COctetsStream();
        CData cData = CreateData();
        
        stream.Marshal(this);
        stream.UnMarshal(cData);
        
        return cData;
    }
    
    #region Marshal & UnMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cStream = (COctetsStream)os;
        
        cStream.Marshal( m_oMapPositionInfo );
        
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cStream = (COctetsStream)os;
        
        cStream.UnMarshal( m_oMapPositionInfo );
        
        return os;
    }
    #endregion
    
    /// <summary>
    /// The callback is cast to GameCore.CCore, so any other INetworkCallBack implementation throws
    /// InvalidCastException here.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
        
        foreach( KeyValuePair<uint, PositionInfo> oItem in m_oMapPositionInfo )
        {
            uint dwUnitID = oItem.Key;
            PositionInfo oPositionInfo = oItem.Value;

            // The scene is checked once per entry, so a null scene skips every entry without
            // applying any.
            if ( cCore.Scene == null )
            {
                continue;
            }
            
            // The local current hero's own entry is skipped unless the map type is one of the
            // three listed, in which case it is applied like any other unit.
            if ( cCore.Account.CurHero != null &&
                 dwUnitID == cCore.Account.CurHero.UnitID &&
                 cCore.Scene.MapCfg.MapType != EMapType.EMT_REAL_ARENA &&
                 cCore.Scene.MapCfg.MapType != EMapType.EMT_REAL_ZHENGBA &&
                 cCore.Scene.MapCfg.MapType != EMapType.EMT_REAL_HUNDREDS_TOWERS
                )
            {
                continue;
            }
            
            GameCore.CUnit cHero = cCore.Scene.GetUnit(dwUnitID);

            if ( cHero == null )
            {
                continue;
            }

            if (cHero.Core.Scene == null)
            {
                // This returns from Process rather than continuing, so no entries after this one
                // are applied.
                return;
            }
            
            // 如果是子弹，让子弹能够立即飞到目标位置
            if (cHero.UnitType == EUnitType.EUT_NPC && cHero.NpcType == ENpcType.ENT_BULLET)
            {
                // Bullets move straight to the target coordinates with no distance check, and the
                // casting and move-state branches below are bypassed.
                cHero.UnitAiMgr.MoveTo(oPositionInfo.m_oTarget.m_fX, oPositionInfo.m_oTarget.m_fZ);
            }
            // 如果停止移动，强制拉到目标位置 
            else if (!cHero.UnitAiMgr.IsCasting() || 
                (cHero.UnitAiMgr.IsCasting() && oPositionInfo.m_eMoveState == EMoveState.MOVE_STATE_SKILLCHARGE))
            {
                // Reached when the unit is not casting, or is casting and the entry's state is
                // MOVE_STATE_SKILLCHARGE.
                if (oPositionInfo.m_eMoveState == EMoveState.MOVE_STATE_STAND || cHero.UnitAiMgr.IsInSpecialStatus())
                {
                    // If the unit is more than 0.5 from the target and not in a special status, it
                    // walks there; otherwise a HITBACK move is requested. For example, a distance
                    // of 0.3 gives HITBACK, and 0.8 gives WALK.
                    if (GameCore.CGeometry2D.Distance(cHero.Position.Coordinate, oPositionInfo.m_oTarget) > 0.5 && !cHero.UnitAiMgr.IsInSpecialStatus())
                    {
                        cCore.PathMgr.RequestMove(cHero, cHero.Position.Coordinate, oPositionInfo.m_oTarget, EMoveState.MOVE_STATE_WALK, true, 1.0f, false, true, true);
                    }
                    else
                    {
                        cCore.PathMgr.RequestMove(cHero, cHero.Position.Coordinate, 
                            oPositionInfo.m_oTarget, EMoveState.MOVE_STATE_HITBACK, true, 1.0f, false, true, true);
                    }
                }
                else if ( oPositionInfo.m_eMoveState != EMoveState.MOVE_STATE_HITBACK &&
                          oPositionInfo.m_eMoveState != EMoveState.MOVE_STATE_HITFLY &&
                          oPositionInfo.m_eMoveState != EMoveState.MOVE_STATE_HITRUSH &&
                          oPositionInfo.m_eMoveState != EMoveState.MOVE_STATE_HITFLOAT &&
                          oPositionInfo.m_eMoveState != EMoveState.MOVE_STATE_HITDOWN)
                {
                    // The five hit states listed above reach neither branch here, so they produce
                    // no move request.
                    if ( oPositionInfo.m_eMoveState == EMoveState.MOVE_STATE_CHARGE )  // 冲锋逻辑特殊控制
                    {
                        // A charge starts from the reported m_oPos rather than the unit's current
                        // coordinate, and it passes false where the other RequestMove calls pass
                        // true.
                        cCore.PathMgr.RequestMove(cHero, oPositionInfo.m_oPos, oPositionInfo.m_oTarget, oPositionInfo.m_eMoveState,
                                false, 1.0f, false, true, true);
                    }
                    else
                    {
                        //服务器第一帧移动之前要将客户端位置拉过来
                        if (oPositionInfo.m_bIsServerUnit && oPositionInfo.m_bIsNerverRotate)
                        {
                            // Uses a 0.10 threshold: a unit 0.05 from the target gets no request,
                            // while one 0.2 away is moved from the reported m_oPos.
                            if ( GameCore.CGeometry2D.Distance(cHero.Position.Coordinate, oPositionInfo.m_oTarget) > 0.10f )
                            {                                
                                cCore.PathMgr.RequestMove(cHero, oPositionInfo.m_oPos, oPositionInfo.m_oTarget, oPositionInfo.m_eMoveState,
                                true, 1.0f, false, true, true);
                            }
                        }
                        else
                        {
                            if ( GameCore.CGeometry2D.Distance(cHero.Position.Coordinate, oPositionInfo.m_oTarget) > 0.10f )
                            {
                                // Only the target's X and Z are passed, with the entry's own move
                                // state.
                                cCore.PathMgr.RequestStartMove( cHero, oPositionInfo.m_oTarget.m_fX, oPositionInfo.m_oTarget.m_fZ, oPositionInfo.m_eMoveState ,null , true );
                            }    
                        }
                    }
                }
            }
            
            // The facing is applied to any unit whose current move state is stand, including
            // bullets and units that were just sent a move request.
            if ( cHero.GetMoveState() == EMoveState.MOVE_STATE_STAND )
            {
                cCore.PathMgr.RequestRotate(cHero, oPositionInfo.m_fFaceTo, false);
            }
        }

    }
}
