/*
 * Static pass-through from the Unity and Lua front end into the game core, which each method
 * fetches fresh through CSingletonCore.Instance().Core. The class keeps no state of its own:
 * callbacks are stored on CoreCallBack.Instance, and Lua functions are wrapped into the matching
 * delegate types before storing. Positions cross the boundary as Vector2 (x, y) and map to core
 * points on the x/z plane. RequestEnterScene registers the enter callback and the ladder-finish
 * protocol handler; RequestLeaveScene removes that handler and stores the leave callback. Path
 * queries borrow point objects from CBlockResMgr and copy the results into Vector2 lists before
 * calling ClearTop.
 */
using System.Collections.Generic;
using GameCore;
using System;
using System.Security.Cryptography;
using UnityEngine;
using LuaInterface;

namespace BRAVANIA
{
public sealed class CoreProxy
{
    // Interfaces for account
    public static bool RequestLoginAccount(ushort wZoneID, string strUserIdentity, string strToken,string strActivateCode)
    {
        // Adds the channel ID, MAC address and operating system from PaymentPlugin to the caller's
        // credentials; the bool only reports whether the core accepted the request, not whether
        // the login succeeded.
        if (!CSingletonCore.Instance().Core.LoginAccount(wZoneID, strUserIdentity, strToken,strActivateCode,
            PaymentPlugin.ChannelID, PaymentPlugin.MacAddress, PaymentPlugin.OperatingSystem))
        {
            Logger.LogWarning("RequestLoginAccount failed!");
            return false;
        }

        return true;
    }

	public static bool RequestAccountBriefInfo(string strUserIdentity, string strToken, string strPlatform, string strMac, ushort wOs)
    {
        // The first argument is passed as 0; the method logs and returns false only when the core
        // reports that the request could not be issued.
        if (!CSingletonCore.Instance().Core.ReqAccountBriefInfoList(0, strUserIdentity, strToken, strPlatform, strMac, wOs))
        {
            Logger.LogWarning("ReqAccountBriefInfoList failed!");
            return false;
        }

        return true;
    }

    // Interfaces for Scene
    public static bool RequestEnterScene(ushort wMapID, object d)
    {  
        // The wait dialog is scheduled before the request, so it is shown even when EnterScene
        // fails and this method returns false.
        Client.Instance.DelayShowWaitDlg(Client.WaitDlgDelay0, Client.WaitDlgMsg1, Client.WaitDlgDelay1, Client.WaitDlgMsg2, Client.WaitDlgDelay2);
        if (!CSingletonCore.Instance().Core.EnterScene(wMapID, new EnterSceneInfo()))
        {
            Logger.Log("Request enter scene failed!");
            return false;
        }

        // The enter callback is replaced only after EnterScene has accepted the request; if the
        // request fails, the previously registered callback stays in place.
        RegisterOnEnterScene(d);
        // Inside a scene the ladder finish is handled, once; RequestLeaveScene removes the handler again.
        CSingletonCore.Instance().Core.RemoveProtocolHandlerDelegate((ushort)EPTCMID.PTC_MID_M2CFINISH_TIANTI, MessageHandler.Instance.FinishTianTi);
        CSingletonCore.Instance().Core.AddProtocolHandlerDelegate((ushort)EPTCMID.PTC_MID_M2CFINISH_TIANTI, MessageHandler.Instance.FinishTianTi);
        return true;
    }

    public static bool RequestLeaveScene(object d)
    {
        // The handler is removed before LeaveScene is tried, so it is gone even if leaving fails
        // and false is returned.
        CSingletonCore.Instance().Core.RemoveProtocolHandlerDelegate((ushort)EPTCMID.PTC_MID_M2CFINISH_TIANTI, MessageHandler.Instance.FinishTianTi);//离开场景后设置不处理的消息

        Client.Instance.DelayShowWaitDlg(Client.WaitDlgDelay0, Client.WaitDlgMsg1, Client.WaitDlgDelay1, Client.WaitDlgMsg2, Client.WaitDlgDelay2);  
        if (!CSingletonCore.Instance().Core.LeaveScene())
        {
            Logger.Log("Request leave scene failed!");
            return false;
        }

        // Only a successful leave request replaces OnLeaveSceneDelegate. A non-Lua argument is
        // cast directly, so null stores null and any other type throws InvalidCastException.
        if (d is LuaFunction)
            CoreCallBack.Instance.OnLeaveSceneDelegate = () => { LuaFunction func = (LuaFunction)d; func.Call(); };
        else
            CoreCallBack.Instance.OnLeaveSceneDelegate = (CoreCallBack.LeaveScene)d;
        return true;
    }

    public static bool RequestMove(CUnit unit, Vector2 start, Vector2 end, EMoveState eMoveState, bool bIsAround, float fXiShu = 1.0f, bool bNoCrash = false)
    {
        // The Vector2 y component becomes the core's z coordinate; m_fY is left at the
        // FloatVector3 default.
        FloatVector3 endPos = new FloatVector3();
        endPos.m_fX = end.x;
        endPos.m_fZ = end.y;

        FloatVector3 startPos = new FloatVector3();
        startPos.m_fX = start.x;
        startPos.m_fZ = start.y;
        // Dynamic blocking defaults to on. With a current hero, it is off only for units the hero
        // sees as amicable, and on for the hero itself. NeverDynamicBlock then forces it off
        // regardless of relation.
        bool hasBlock = true;
        if (unit != null && unit.Core.Account.CurHero != null)
        {
            hasBlock = (unit.Core.Account.CurHero.GetRelation(unit) != EBattleRelation.BATTLE_RELATION_AMICABLE) ;
            if (unit.Core.Account.CurHero.UnitID == unit.UnitID)
            {
                hasBlock = true;
            }
        }               
        if (unit != null && unit.RoleItem.NeverDynamicBlock)
        {
            hasBlock = false;
        }
        // The path manager's returned ID is not passed back, so callers always get true whether or
        // not the move was queued.
        uint moveId = CSingletonCore.Instance().Core.PathMgr.RequestMove(unit, startPos, endPos, eMoveState, bIsAround, fXiShu, false, hasBlock, bNoCrash);
        return true;
    }

    public static void RegisterEventHandler(CoreCallBack.HandleEventDelegate handler)
    {
        // Only one event handler is held; registering a second one replaces the first.
        CoreCallBack.Instance.OnHandleEvent = handler;
    }

    public static void UnRegisterEventHandler(CoreCallBack.HandleEventDelegate handler)
    {
        // Clears whatever handler is stored, whether or not it is the one passed in.
        CoreCallBack.Instance.OnHandleEvent = null;
    }

    public static void RegisterOnEnterScene(object d)
    {
        // Lua receives the map ID as a double because Lua numbers are doubles; any other argument
        // is cast to CoreCallBack.EnterScene, so a wrong type throws.
        if (d is LuaFunction)
            CoreCallBack.Instance.OnEnterSceneDelegate = (ushort mapID) => { LuaFunction func = (LuaFunction)d; func.Call((double)mapID); };
        else
            CoreCallBack.Instance.OnEnterSceneDelegate = (CoreCallBack.EnterScene)d;
    }

    public static void RegisterOnAfterEnterScene(object d)
    {
        // Same wrapping as RegisterOnEnterScene, but it targets the after-enter callback, which
        // this class never sets from RequestEnterScene.
        if (d is LuaFunction)
            CoreCallBack.Instance.OnAfterEnterSceneDelegate = (ushort mapID) => { LuaFunction func = (LuaFunction)d; func.Call((double)mapID); };
        else
            CoreCallBack.Instance.OnAfterEnterSceneDelegate = (CoreCallBack.AfterEnterScene)d;
    }

    public static void RegisterValueChanged(object d)
    {
        // Only Lua functions are accepted; any other argument leaves the existing OnValuesChanged
        // delegate unchanged.
        if (d is LuaFunction)
            CoreCallBack.Instance.OnValuesChanged = (EAccountValuesType eValuesType, ulong qwCurValue) => { LuaFunction func = (LuaFunction)d; func.Call(eValuesType, qwCurValue); };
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
        // Looks the map up by ID and reads MapResource directly from the result.
        MapCfg oConfig = CSingletonCore.Instance().Core.GetMapItem(mapID);
        return oConfig.MapResource;
    }

    public static Vector2 GetMapBornPosition(ushort mapID)
    {
        MapCfg oConfig = CSingletonCore.Instance().Core.GetMapItem(mapID);
        // Map configs store positions on the x/z plane, so BornPosition.m_fZ becomes the Vector2
        // y.
        return new Vector2(oConfig.BornPosition.m_fX, oConfig.BornPosition.m_fZ);
    }

    public static List<Vector2> FindDirectPath(CUnit pUnit, Vector2 st, Vector2 ed, float fLength = -1.0f)
    {
		// Returns null rather than an empty list when the navigator finds no points.
		List<Vector2> lv2 = null;
        CCore core = CSingletonCore.Instance().Core;
		CNavigate pt = core.Scene.GetNavigate();
        List<CGeometry2D.CPoint> lp = CBlockResMgr.Instance.NewCPointList();
        // A negative length (the default -1) means a 5-unit search length.
        if (fLength < 0)
        {
            fLength = 5.0f;
        }
        // The length shrinks in proportion to the unit's current roll speed, scaled by 10000,
        // relative to its configured RollSpeed, but only when that ratio is below 1. For example,
        // a ratio of 0.5 turns the default 5 into 2.5. Units with no positive RollSpeed keep the
        // full length.
        if (pUnit != null && pUnit.RoleItem.RollSpeed > 0)
        {
            float rr = pUnit.GetRollSpeed() * 10000 / pUnit.RoleItem.RollSpeed;
            if (rr < 1)
            {
                fLength = fLength * rr;
            }
        }
        // Unlike FindPath, this method does not null-check the scene or navigator.
        pt.FindDirectPath(CBlockResMgr.Instance.NewCPoint(st.x, st.y), CBlockResMgr.Instance.NewCPoint(ed.x, ed.y), out lp, fLength);
        // Points are copied into Vector2 values before ClearTop runs on the borrowed CBlockResMgr
        // objects.
        if (lp.Count > 0)
        {
            lv2 = new List<Vector2>();
            foreach (CGeometry2D.CPoint cp in lp)
            {
                lv2.Add(new Vector2((float)cp.x, (float)cp.y));
            }
        }        
        CBlockResMgr.Instance.ClearTop();
        return lv2;        
    }

    public static List<Vector2> FindPath(Vector2 st, Vector2 ed, CUnit oUnit = null)
    {
        List<Vector2> lv2 = null;
        CCore core = CSingletonCore.Instance().Core;
        // Returns null while no scene is loaded or it has no navigator, the same result as finding
        // no path.
        if (core.Scene == null)
        {
            return null;
        }
        CNavigate pt = core.Scene.GetNavigate();
        if (pt == null)
        {
            return null;
        }
        List<CGeometry2D.CPoint> lp = CBlockResMgr.Instance.NewCPointList();
        // Same blocking rule as RequestMove: on by default, off for amicable units, on for the
        // current hero, and always off for NeverDynamicBlock units.
        bool hasBlock = true;
        if (oUnit != null && core.Account.CurHero != null)
        {
            hasBlock = (core.Account.CurHero.GetRelation(oUnit) != EBattleRelation.BATTLE_RELATION_AMICABLE);
            if (core.Account.CurHero.UnitID == oUnit.UnitID)
            {
                hasBlock = true;
            }
        }
        if (oUnit != null && oUnit.RoleItem.NeverDynamicBlock)
        {
            hasBlock = false;
        }
        // The out parameter replaces the list taken from CBlockResMgr with the navigator's result.
        pt.FindPath(CBlockResMgr.Instance.NewCPoint(st.x, st.y), CBlockResMgr.Instance.NewCPoint(ed.x, ed.y), out lp, hasBlock);
        if (lp.Count > 0)
        {
            lv2 = new List<Vector2>();
            foreach (CGeometry2D.CPoint cp in lp)
            {
                lv2.Add(new Vector2((float)cp.x, (float)cp.y));
            }
        }        
		CBlockResMgr.Instance.ClearTop();
		return lv2;        
    }

	public static List<Vector2> FindPathByDir(Vector2 st, float angle, uint nBlockNum = 5)
    {
        List<Vector2> lv2 = null;
        CCore core = CSingletonCore.Instance().Core;
        // Unlike the other path queries, this one also guards against a null core.
        if (core == null)
        {
            return null;
        }
        if (core.Scene == null)
        {
            return null;
        }
        CNavigate pt = core.Scene.GetNavigate();
        if (pt == null)
        {
            return null;
        }
        List<CGeometry2D.CPoint> lp = CBlockResMgr.Instance.NewCPointList();
        // nBlockNum is passed for both of the navigator's block-count parameters.
        pt.FindPathByDir(CBlockResMgr.Instance.NewCPoint(st.x, st.y), angle, out lp, nBlockNum, nBlockNum);
        if (lp == null)
        {
            return null;
        }
        if (lp.Count > 0)
        {
            lv2 = new List<Vector2>();
            foreach (CGeometry2D.CPoint cp in lp)
            {
                lv2.Add(new Vector2((float)cp.x, (float)cp.y));
            }
        } 
		CBlockResMgr.Instance.ClearTop();
		return lv2;        
    }

    public static void SetMapData(UnityEngine.Texture2D tex, int gridNumPerMeter,
        float groundStartX, float groundLevelY, float groundStartZ)
    {
        CCore core = CSingletonCore.Instance().Core;
        if (core == null)
        {
            return;
        }
        // Builds a grid indexed [x, y]. A cell is true when its pixel is anything other than exact
        // black, so only pure black pixels give false.
        bool[,] _tempResult = new bool[tex.width, tex.height];
        Color[] cols = tex.GetPixels();
        for (int i = 0; i < tex.height; ++i)
        {
            for (int j = 0; j < tex.width; ++j)
            {
                // GetPixels returns rows one after another, so row i (the texture y) and column j
                // (the texture x) sit at index i * width + j. For example, in a 64-wide texture,
                // pixel (x 3, y 2) is at index 131.
                if (cols[i * tex.width + j] != Color.black)
                {
                    _tempResult[j, i] = true;
                }
                else
                {
                    _tempResult[j, i] = false;
                }
            }
        }
        // The same grid goes to the core scene and to SceneUtility, which keeps both in step; the
        // core scene is used without a null check.
        core.Scene.SetMapData(_tempResult, gridNumPerMeter,
           groundStartX, groundLevelY, groundStartZ);
        SceneUtility.Instance.SetMapData(_tempResult, gridNumPerMeter,
           groundStartX, groundLevelY, groundStartZ);
    }

    public static List<CBlockRect> GetBlockRect(UnityEngine.Texture2D tex, int gridNumPerMeter)
    {
        // Reads the texture the same way as SetMapData, into an [x, y] grid that is false only for
        // pure black pixels.
        bool[,] _tempResult = new bool[tex.width, tex.height];
        Color[] cols = tex.GetPixels();
        for (int i = 0; i < tex.height; ++i)
        {
            for (int j = 0; j < tex.width; ++j)
            {
                if (cols[i * tex.width + j] != Color.black)
                {
                    _tempResult[j, i] = true;
                }
                else
                {
                    _tempResult[j, i] = false;
                }
            }
        }
        //Block优化后的阻挡粒度
        const int nBlockRate = 4;
        // gridNumPerMeter / nBlockRate is integer division before the float conversion. For
        // example, 8 grids per meter gives a ratio of 2, so each 4x4 cell spans 0.5 units.
        float fBlockRatio = gridNumPerMeter / nBlockRate;
        int colorLocationY = 0;
        int colorLocationX = 0;
        colorLocationY = _tempResult.GetLength(1);
        colorLocationX = _tempResult.GetLength(0);
        List<CBlockRect> mapRectBlockList = new List<CBlockRect>();
        // Groups pixels into 4x4 cells. Trailing pixels beyond a multiple of 4 on either axis are
        // skipped, as they fill no whole cell of this array.
        ushort[,] blockNum = new ushort[colorLocationX / nBlockRate, colorLocationY / nBlockRate];
        for(int i = 0; i < colorLocationX / nBlockRate * nBlockRate; i++)
       	{
            for (int j = 0; j < colorLocationY / nBlockRate * nBlockRate; j++)
	        {
                // Counts the false pixels per 4x4 cell; a cell's count can reach at most 16.
                if (_tempResult[i, j] == false)
                {
                    ushort x = (ushort)(i / nBlockRate);
                    ushort y = (ushort)(j / nBlockRate);
                    ++blockNum[x, y];
                }
	        }
        }
        for (int i = 0; i < colorLocationX / nBlockRate; ++i )
       	{
            for (int j = 0; j < colorLocationY / nBlockRate; j++)
	        {
                 CBlockRect rect = new CBlockRect();
                // A cell is blocked only when all 16 of its pixels are false; a single non-black
                // pixel leaves it open. With a ratio of 2, cell (3, 1) spans x from 1.5 to 2.0 and
                // y from 0.5 to 1.0.
                rect.m_bIsBlock = blockNum[i, j] >= nBlockRate * nBlockRate;
                rect.m_fLeftX = i * (1f / fBlockRatio);
                rect.m_fRightX = (i + 1) * (1f / fBlockRatio);
                rect.m_fBottomY = j * (1f / fBlockRatio);
                rect.m_fTopY = (j + 1) * (1f / fBlockRatio);
                // Cells are added column by column, with the x index in the outer loop, so the
                // list order is x-major.
                mapRectBlockList.Add(rect);
	        }	
        }
        return mapRectBlockList;
    }

    public static Vector3 GetGroundPosition(float x, float z)
    {
        return Vector3.zero;
    }

    public static void UnlockUnitMove(uint unitID)
    {
        CCore core = CSingletonCore.Instance().Core;
        // Releases only the lock held for the ELR_UNITY reason; locks with other reasons are left
        // in place.
        core.PathMgr.UnlockUnitMove(unitID, ELockReason.ELR_UNITY);
    }

    public static void OnPlayerOperate( int unitID, EMoveState ems, bool isJoyOrClick = false)
    {
        CCore core = CSingletonCore.Instance().Core;
        // The int unit ID is cast to uint for the path manager, so a negative value wraps to a
        // large ID.
        core.PathMgr.OnPlayerOperate((uint)unitID, ems, isJoyOrClick);
    }

    public static bool StopUnitMove(CUnit unit,bool isUnlock = true)
    {
        CCore core = CSingletonCore.Instance().Core;
        // isUnlock defaults to true and is passed through to the core's stop call.
        return core.StopUnitMove(unit,isUnlock);
    }

    public static CUnit GetHeroUnit(uint roleID)
    {
        CCore core = CSingletonCore.Instance().Core;

        // Looks the unit up among the account's battle heroes by role ID, not among all units in
        // the scene.
        return core.Account.GetBattleHeroUnit(roleID);
    }

    public static void SetIsCastByAi(uint roleID)
    {
        CCore core = CSingletonCore.Instance().Core;
        if (core.Scene == null)
        {
            return;
        }

        // Looks the unit up in the current scene. It then clears IsCastByAI, but only when the
        // unit runs auto-attack AI with a controller present; otherwise it returns without change.
        CUnit unit = core.Scene.GetUnit(roleID);
        if (unit == null)
        {
            return;
        }

        if (unit.UnitAiMgr.AiType != EAiType.EAT_AUTOATTACK || unit.UnitAiMgr.AutoAttackAiCtrl == null)
        {
            return;
        }

        unit.UnitAiMgr.AutoAttackAiCtrl.IsCastByAI = false;
    }

    public static void SelectPriorityAttack(uint unitID)
    {
        CCore core = CSingletonCore.Instance().Core;
        // Acts on the current hero only; the unitID names the target passed to the hero's AI.
        if (core.Account.CurHero == null)
        {
            return;
        }

        CUnit unit = core.Account.CurHero;
        if (unit.UnitAiMgr == null)
        {
            return;
        }

        unit.UnitAiMgr.SelectPriorityAttack(unitID);
    }

    public static bool BeforeRealCastSkill(uint roleID, ushort skillID)
    {
        CCore core = CSingletonCore.Instance().Core;
        // Each missing piece, whether scene, unit or AI manager, yields true, so the cast is
        // allowed to go ahead whenever the AI cannot be consulted.
        if (core.Scene == null)
        {
            return true;
        }

        CUnit unit = core.Scene.GetUnit(roleID);
        if (unit == null)
        {
            return true;
        }

        if (unit.UnitAiMgr == null)
        {
            return true;
        }

        return unit.UnitAiMgr.BeforeRealCastSkill(skillID, false, false);
    }

    public static void OnSkillButtonPress(bool state)
    {
        CCore core = CSingletonCore.Instance().Core;
        // Requires a loaded scene and a current hero with an AI manager; otherwise the button
        // state is dropped.
        if (core.Scene == null)
        {
            return;
        }

        CUnit unit = core.Account.CurHero;
        if (unit == null)
        {
            return;
        }
        if (unit.UnitAiMgr == null)
        {
            return;
        }
        unit.UnitAiMgr.OnSkillButtonPress(state);
    }

    public static HeroGrowTable GetHeroGrowTable()
    {
        return CSingletonCore.Instance().Core.TableMgr.HeroGrowTable;
    }

    public static CCore GetGameCore()
    {
        return CSingletonCore.Instance().Core;
    }

    public static GlobalCfg GetGlobalCfg()
    {
       // Global settings are always read from the config row with key 1.
       return CSingletonCore.Instance().Core.TableMgr.GlobalTable.GetGlobalCfg(1);
    }

    public static EquipData[] GetEquipData(int iHeroID)
    {
        CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
        HeroInfo oHero = oAccount.GetSingleHero((uint)iHeroID);
        // The array is sized so that each EEquipPart value up to EEP_JADEITE indexes its own slot.
        // Parts with no equipment get a fresh EquipData, and slots below EEP_WEAPON, if there are
        // any, stay null.
        EquipData[] oEquipDatas = new EquipData[(int)EEquipPart.EEP_JADEITE + 1]; 
        for (int i = (int)EEquipPart.EEP_WEAPON; i <= (int)EEquipPart.EEP_JADEITE; i++)
        {
            if (oHero.m_oEquipInfo.ContainsKey((EEquipPart)i))
            {
                oEquipDatas[i] = oHero.m_oEquipInfo[(EEquipPart)i];
            }
            else
            {
                oEquipDatas[i] = new EquipData();
            }
        }
        
        return oEquipDatas;
    }

    public static EquipTable GetEquipTable()
    {
        return CSingletonCore.Instance().Core.TableMgr.EquipTable;
    }

    public static EquipGrowTable GetEquipGrowTable()
    {
        return CSingletonCore.Instance().Core.TableMgr.EquipGrowTable;
    }

    public static EquipGrowCfg GetEquipGrowCfg(EQuality eQuality)
    {
        return GetEquipGrowTable().GetEquipGrowCfg((ushort)eQuality);
    }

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
        return CSingletonCore.Instance().Core.TableMgr.ArenaPurchaseTable.GetArenaPurchaseConf(key);
    }

    public static SystemBuyCostCfg GetSystemBuyCostCfg(ushort key)
    {
        return CSingletonCore.Instance().Core.TableMgr.SystemBuyCostTable.GetSystemBuyCostCfg(key);
    }

    public static ItemConf GetItemConf(UInt32 itemID)
    {
        return CSingletonCore.Instance().Core.TableMgr.BaseItemTable.GetItemConf(itemID);
    }

    public static HeroDevelop GetHeroDevelop()
    {
        CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
        return oAccount.HeroDevelop;
    }

    public static CShopBag GetShopBag()
    {
        CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
        return oAccount.ShopBag;
    }

    public static CArenaMgr GetArenaMgr()
    {
        CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
        return oAccount.ArenaMgr;
    }

	public static void SendGMCmd(string strMessage) {
        CSingletonCore.Instance().Core.SendGMCmd(strMessage);
    }

    public static void OnCutSceneChange(bool bIsStart)
    {
        CCore core = CSingletonCore.Instance().Core;
        // Shows or hides the current hero through its AI manager when a cutscene starts or ends;
        // it does nothing without a core, account or hero.
        if (core == null || core.Account == null)
        {
            return;
        }
        CUnit unit = core.Account.CurHero;
        if (unit == null)
        {
            return;
        }
        unit.UnitAiMgr.HideInScene(bIsStart);
    }

    public static void CancelAllBufferAction()
    {
        // Guards only against a missing core and hero before clearing the hero's buffered actions.
        CCore core = CSingletonCore.Instance().Core;
        if (core == null)
        {
            return;
        }
        CUnit unit = core.Account.CurHero;
        if (unit == null)
        {
            return;
        }
        unit.UnitAiMgr.CancelAllBufferAction();
    }

    public static void RegisterChargePoint(Vector2 target)
    {
        CCore core = CSingletonCore.Instance().Core;
        if (core == null)
        {
            return;
        }
        CUnit unit = core.Account.CurHero;
        if (unit == null)
        {
            return;
        }
        // Converts the Vector2 into a core 2D point and hands it to the current hero's AI as the
        // charge point.
        CGeometry2D.CPoint cp = new CGeometry2D.CPoint(target.x, target.y);
        unit.UnitAiMgr.RegisteChargePoint(cp);
    }

    public static void RegisterStartMovePoint(Vector2 target)
    {
        CCore core = CSingletonCore.Instance().Core;
        if (core == null)
        {
            return;
        }
        CUnit unit = core.Account.CurHero;
        if (unit == null)
        {
            return;
        }
        // Same conversion as RegisterChargePoint, but it registers the point where movement
        // starts.
        CGeometry2D.CPoint cp = new CGeometry2D.CPoint(target.x, target.y);
        unit.UnitAiMgr.RegisteStartMovePoint(cp);
    }

    public static bool ChangeFaceByDir(float fAngle)
    {
        CCore core = CSingletonCore.Instance().Core;
        if (core == null)
        {
            return false;
        }
        CUnit unit = core.Account.CurHero;
        if (unit == null)
        {
            return false;
        }
        // Stores the facing angle and stamps the time in milliseconds. That stamp makes
        // ChangeFaceByPoint ignore point-based facing for the next 250 ms.
        unit.UnitAiMgr.m_fLastChargeDir = fAngle;
        unit.UnitAiMgr.m_nLastChargeTick = Environment.TickCount;

        return true;
    }

    public static void ChangeFaceByPoint(Vector2 vec)
    {
        CCore core = CSingletonCore.Instance().Core;
        if (core == null)
        {
            return;
        }
        CUnit unit = core.Account.CurHero;
        if (unit == null)
        {
            return;
        }
        // For example, after ChangeFaceByDir at tick 1000, a call at tick 1200 is dropped and a
        // call at tick 1250 applies.
        if (Environment.TickCount - unit.UnitAiMgr.m_nLastChargeTick < 250)
        { 
            return;
        }
        CGeometry2D.CPoint p = new CGeometry2D.CPoint(vec.x, vec.y);
        // The facing vector runs from the hero's current position to the given point; it is
        // normalized and then turned into an angle.
        p -= CGeometry2D.FloatV3ToPoint2(unit.Position.Coordinate);
        unit.UnitAiMgr.m_fLastChargeDir = CGeometry2D.GetAngleByFaceVec(p.Normalized());
        unit.UnitAiMgr.m_nLastChargeTick = Environment.TickCount;    
    }

    public static void OnJoyStickFire(float fAngle)
    {
        CCore core = CSingletonCore.Instance().Core;
        if (core == null)
        {
            return;
        }
        CUnit unit = core.Account.CurHero;
        if (unit == null)
        {
            return;
        }
        // HasJoyStick and IsJoyStickNow are both set together with the angle for the AI to read.
        unit.UnitAiMgr.HasJoyStick = true;
        unit.UnitAiMgr.IsJoyStickNow = true;
        unit.UnitAiMgr.JoyStickAngle = fAngle;
        // A hero being knocked back has that movement stopped, so joystick input takes effect at
        // once.
        if (unit.GetMoveState() == EMoveState.MOVE_STATE_HITBACK)
        {
            core.PathMgr.StopMove(unit,true);
        }
    }

    public static void ChangeAiStates(EAutoPlayState aiStates)
    {
        CCore core = CSingletonCore.Instance().Core;
        CUnit unit = core.Account.CurHero;
        // Asking for the current state again does nothing.
        if (core.GetCurAiState() == aiStates)
        {
            return;
        }

        // Outside skill-charge AI, the state also starts or stops auto-play: NOSKILL starts it
        // with true, NOAI stops it, and every other state starts it with false. During
        // skill-charge AI, only the recorded state changes.
        if (unit.UnitAiMgr.AiType != EAiType.EAT_SKILLCHARGE || unit.UnitAiMgr.SkillChargeAiCtrl == null)
        {       
            if (aiStates != EAutoPlayState.EAPS_NOAI)
            {
                if (aiStates == EAutoPlayState.EAPS_NOSKILL)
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
        else
        {
            core.SetCurAiState(aiStates);        
        }
    }

    public static void SetUploadTarget(Vector2 position, RoleMove.MoveTargetStruct target, Vector2 finalTarget, bool isMoveByDir)
    {
        CCore core = CSingletonCore.Instance().Core;
        CUnit unit = core.Account.CurHero;
        if (unit == null)
        {
            return;
        }
        if (unit.UploadTimer == null)
        {
            return;
        }
        // With no move target, the last move is recorded as starting and ending at the current
        // position. Otherwise the upload state runs from the position to finalTarget with the
        // target's speed and state.
        if (target == null)
        {
            unit.UploadTimer.SetLastMove(new CGeometry2D.CPoint(position.x, position.y), new CGeometry2D.CPoint(position.x, position.y));
        }
        else
        {
            if (isMoveByDir)
            {
                unit.UploadTimer.SetState(new CGeometry2D.CPoint(position.x, position.y),
                    new CGeometry2D.CPoint(finalTarget.x, finalTarget.y), target.Speed, target.State);
            }
            else
            {
                unit.UploadTimer.SetState(new CGeometry2D.CPoint(position.x, position.y),
                    new CGeometry2D.CPoint(finalTarget.x, finalTarget.y), target.Speed, target.State);
            }
        }    
    }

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

    public static int GetChangeHeroCD(CUnit pUnit)
    {
        CCore core = CSingletonCore.Instance().Core;
        if (pUnit == null)
        {
            // With no unit, it falls back to the global cold time from config row 1 instead of the
            // per-hero value from the account.
            return core.TableMgr.GlobalTable.GetGlobalCfg(1).m_nChangeHeroColdTime;
        } 
        return core.Account.GetChangeHeroCD(pUnit.RoleItem.ID);
    }

    public static bool IsStartRegion()
    {
        CCore core = CSingletonCore.Instance().Core;
        // Both a missing scene and a scene whose controller is not a CRoomSceneController count as
        // being in the start region.
        if (core.Scene == null)
        {
            return true;
        }

        CRoomSceneController roomScene = core.Scene.SceneController as CRoomSceneController;
        if (roomScene == null)
        {
            return true;
        }
        return roomScene.IsStartRegion();
    }

    public static List<UInt32> GetPartEquip(UInt32 dwTemplateID, UInt32 dwPart)
    {
        List<UInt32> lst = new List<uint>();
        CCore core = CSingletonCore.Instance().Core;

        // An unknown role template yields an empty list.
        RoleTableCfg roleCfg = core.TableMgr.RoleTable.GetRoleTableCfg(dwTemplateID);
        if (roleCfg == null)
        {
            return lst;
        }

        SortedDictionary<uint, List<uint>> sortDic = new SortedDictionary<uint, List<uint>>();

        SortedDictionary<uint, EquipCfg> equipCfgDic = core.TableMgr.EquipTable.GetAllEquipCfg();
        foreach (EquipCfg cfg in equipCfgDic.Values)
        {
            // Keeps equipment configs for the requested part whose item's hero type matches the
            // role's. Configs with no item entry are skipped.
            if ((uint)cfg.m_eEquipPart != dwPart)
            {
                continue;
            }
            
            ItemConf itemCfg = core.TableMgr.BaseItemTable.GetItemConf(cfg.m_dwEquipID);

            if (itemCfg == null || itemCfg.m_eHeroType != roleCfg.m_eHeroType)
            {
                continue;
            }

            // Because only one part passes the filter, the dictionary ends up with at most one
            // key, so its lists merge into a single run.
            if (!sortDic.ContainsKey((uint)cfg.m_eEquipPart))
            {
                sortDic.Add((uint)cfg.m_eEquipPart, new List<uint>());
            }
            sortDic[(uint)cfg.m_eEquipPart].Add(cfg.m_dwEquipID);

        }


        foreach (List<UInt32> lstTemp in sortDic.Values)
        {
            lst.AddRange(lstTemp);
        }
        // Sort followed by Reverse gives descending ID order; for example, IDs 105, 301 and 220
        // come out as 301, 220, 105.
        lst.Sort();
        lst.Reverse();

        return lst;
    }

    public static DateTime GetDateTimeForUint32(UInt32 dwTime)
    {
        return OBBENOR.CSecTime.ToDateTime(dwTime);
    }

    public static void SendNewbieCard(string strCardID)
    {
        // Builds the newbie-card request with the given card ID and sends it through the core.
        PtcC2MReq_NewbieCard ptcReq = new PtcC2MReq_NewbieCard();
		ptcReq.m_strCardID = strCardID;
        GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
        core.SendProtocol(ptcReq);
    }

    /// <summary>
    /// 设置结束冲刺时间
    /// </summary>
    public static void SetJumpEndTick(CUnit role, Int32 newEndTick)
    {
        if (role != null)
        {
            role.m_nUnityEndRushTick = newEndTick;
        }
    }

         //大怪兽倒计时确认结束   通知CS开始囖哩大怪兽战斗
    public static void OnCountdownOver()
    {
        // Without a loaded scene, the countdown end is ignored and MissionStart stays unchanged.
        CCore core = CSingletonCore.Instance().Core;
        if (core.Scene != null)
        {
            core.Scene.MissionStart = true;
        }
    }

    public static BattleDropInfo GetDropInfo(DropConf oDropConf)
    {
        BattleDropInfo info = new BattleDropInfo();
        // A null drop config yields an empty BattleDropInfo rather than null.
        if (oDropConf == null)
        {
			return info;
        }

        info.m_nGold = oDropConf.m_nGold;
        info.m_wYuanBao = oDropConf.m_wYuanBao;
        for (int i = 0; i < oDropConf.m_oVecDropsItem.Count; ++i)
        {
            ItemChangeInfo itemChange = new ItemChangeInfo();
            itemChange.m_dwItemID = oDropConf.m_oVecDropsItem[i].m_dwItemID;
            // Each item's delta is taken from m_wItemNumRand1 of its drop entry.
            itemChange.m_wItemDelta = oDropConf.m_oVecDropsItem[i].m_wItemNumRand1;
            info.m_oItems.Add(itemChange);
        }

        return info;
    }
    //公会boss死亡
    public static void FailGuildBoss()
    {
        // Sends the guild boss failure only while a scene is loaded and its map type is
        // EMT_GUILD_BOSS; otherwise nothing is sent.
        CCore core = CSingletonCore.Instance().Core;       
        if (core.Scene == null)
        {
            return;           
        }
        if (core.Scene.MapCfg.MapType != EMapType.EMT_GUILD_BOSS)
        {
            return;           
        }
		PtcC2GReq_GuildBossFail ptcReq = new PtcC2GReq_GuildBossFail();
        core.SendProtocol(ptcReq);
    }

}

}
