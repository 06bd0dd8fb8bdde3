/*
 * A repeating check that swaps a unit between point-walk following and its NPC AI, depending on
 * whether a battle NPC is within the unit's view range. Bind must supply the AI manager before the
 * first tick. Each tick writes the manager's m_bIsFollowing flag and may call ReturnNpcAi,
 * ChangeFollowPoint or StartPointWalk on that manager.
 */
using OBBENOR;

namespace GameCore
{
    //跟随Hero的角色的timer角色是否距离hero足够近，可以进行跟随
    class CFollowUnitTimer : CTimer
    {
        public CFollowUnitTimer()
        {
            m_pUnitAiMgr = null;        
        }

        public void Bind(CUnitAiMgr pUnitAiMgr)
        {
            m_pUnitAiMgr = pUnitAiMgr;
        }

        private CUnitAiMgr m_pUnitAiMgr = null;

        public override void OnTimer()
        {
            // Any missing link, a home-type map, an uninitialised manager, or a missing controller
            // for the current AI type ends the tick with no change.
            if (m_pUnitAiMgr == null)
                return;
            if (m_pUnitAiMgr.Core == null)
                return;
            if (m_pUnitAiMgr.Core.Scene == null)
                return;
            if (m_pUnitAiMgr.Core.Scene.MapCfg.MapType == EMapType.EMT_HOME)            
                return;            
            if (m_pUnitAiMgr.Core.Account == null)
                return;            
            if (m_pUnitAiMgr.Core.Account.CurHero == null)
                return;            
            if (m_pUnitAiMgr.Core.Account.CurHero.UnitAiMgr == null)
                return;            
            if (m_pUnitAiMgr.Unit == null)
                return;
            if (m_pUnitAiMgr.IsUnInit)
                return;
            //已经呗杀死了
            if(m_pUnitAiMgr.AiType == EAiType.EAT_NPC  &&  m_pUnitAiMgr.NpcAiCtrl == null)
                return;            
            if(m_pUnitAiMgr.AiType == EAiType.EAT_POINTWALK && m_pUnitAiMgr.PointWalkAiCtrl == null)
                return;
            // The radius comes from the unit's role config, so ViewRange sets how close a battle
            // NPC must be to stop following.
            bool isExistBattleNpc = m_pUnitAiMgr.HasBattleNpcInArea(m_pUnitAiMgr.Unit.RoleItem.ViewRange);
            // The two branches cannot both run. The first needs a battle NPC present and the
            // second needs none, so AiType is re-read only in the case where the first branch did
            // not fire.
            if (isExistBattleNpc && m_pUnitAiMgr.AiType == EAiType.EAT_POINTWALK)
            {
                m_pUnitAiMgr.m_bIsFollowing = false;
                m_pUnitAiMgr.ReturnNpcAi();
            }
            if(!isExistBattleNpc && m_pUnitAiMgr.AiType != EAiType.EAT_POINTWALK)
            {
                m_pUnitAiMgr.m_bIsFollowing = true;
                // Once m_bIsInFollowPoint is set, the walk targets m_oFollowPoint. Otherwise
                // ChangeFollowPoint runs first, and m_oMoveDest is read only after that call.
                if (m_pUnitAiMgr.m_bIsInFollowPoint)
                {
                    m_pUnitAiMgr.StartPointWalk(m_pUnitAiMgr.m_oFollowPoint);
                }
                else
                {
                    m_pUnitAiMgr.ChangeFollowPoint();
                    m_pUnitAiMgr.StartPointWalk(m_pUnitAiMgr.m_oMoveDest);
                }
            }
        }
    }
}
