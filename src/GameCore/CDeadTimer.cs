/*
 * Fires after a unit dies and removes it from the current scene unless the map is a guild boss
 * map. For heroes, it then notifies the account when the hero belongs to the logged-in player, and
 * otherwise the scene's controller when that is an arena controller.
 */
using OBBENOR;

namespace GameCore
{
    class CDeadTimer : CTimer
    {
        public CDeadTimer(CUnit pUnit)
        { 
            m_pUnit = pUnit; 
        }

        public override void OnTimer()
        {
            if (CSingletonCore.Instance().Core.Scene != null && CSingletonCore.Instance().Core.Scene.MapCfg.MapType != EMapType.EMT_GUILD_BOSS)
            {
                CSingletonCore.Instance().Core.Scene.RemoveUnit(m_pUnit.UnitID, -500);
            }

            if (m_pUnit.RoleItem.nUnitType == EUnitType.EUT_HERO)
            {
                // local player
                if (m_pUnit.AccountID == m_pUnit.Core.Account.AccountInfo.m_qwAccountID)
                {
                    m_pUnit.Core.Account.OnHeroDead(m_pUnit);
                }
                else
                {
                    // enemy
                    CArenaSceneController tmp = m_pUnit.Core.Scene.SceneController as CArenaSceneController;
                    // Scenes without an arena controller give null here, so enemy heroes there get
                    // no callback.
                    if(tmp!=null)
                    {
                        tmp.OnHeroDead(m_pUnit);
                    }
                }
            }
        }

        private CUnit m_pUnit;
    }
}
