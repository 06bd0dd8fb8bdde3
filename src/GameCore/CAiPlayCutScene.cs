/*
 * Plays a cut scene identified by a configured ID unless the current map says to skip it. Boss
 * units post the CutSceneMessage later through a timer and set the scene's end wait; any other
 * unit first halts NPC movement and the current hero, then posts the message immediately.
 */
namespace GameCore
{
    public class CAiPlayCutScene : CAiEffect
    {
        private string csID;

        public CAiPlayCutScene()
        {
        }

        public override string GetName()
        {
            return("PlayCutScene");
        }

        public override CAiEffect Create()
        {
            return new CAiPlayCutScene();
        }

	protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            // The ID is kept as text and only wrapped in a CutSceneMessage at execution.
            this.csID = oVecArg[0];
            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
            // On a campaign map at difficulty 2 the cut scene is skipped and success is reported.
            if (CSingletonCore.Instance().Core.Scene.MapCfg.MapType == EMapType.EMT_CAMPAIGN && CSingletonCore.Instance().Core.Scene.MapCfg.Difficulty == 2)
            {
                return true;
            }

            // StarToCancel picks the skip rule: grade 3 when set, any completion of the map when
            // not.
            if (CSingletonCore.Instance().Core.Scene.MapCfg.StarToCancel)
            {
                // if is finished
                if (pUnit.Core.GetCampaign().GetGrade(pUnit.Core.Scene.MapID) == 3)
                {
                    return true;
                }
            }
            else
            {
                // if is complete
                if (pUnit.Core.GetCampaign().HasAccomplished(pUnit.Core.Scene.MapID))
                {
                    return true;
                }
            }

            // A boss NPC gets the delayed path; all other units, including non-boss NPCs, get the
            // immediate one.
            if (pUnit.UnitType == EUnitType.EUT_NPC && pUnit.NpcType == ENpcType.ENT_BOSS)
            {
                if (pUnit.Scene != null)
                {
                    // The end wait of 1100 is only set when the unit belongs to a scene.
                    pUnit.Scene.WaitBeforeEndTime = 1100;
                }

                // The timer carries the bound message and posts it later, so nothing is dispatched
                // during this call.
                CutSceneMessage oMsg = new CutSceneMessage(this.csID);
                CDelayPostMessageTimer delatTimer = new CDelayPostMessageTimer();
                delatTimer.Bind(oMsg);
                CSingletonCore.Instance().Core.TimerMgr.SetTimer(delatTimer, "CAiPlayCutScene::CDelayPostMessageTimer", 1, 1, 1001);
            }
            else
            {
                // Scene NPCs stop first, then the hero's skill and its path movement, and only
                // then is the message posted.
                if (CSingletonCore.Instance().Core.Scene != null)
                {
                    CSingletonCore.Instance().Core.Scene.StopAllNpcMove();
                }

                if (CSingletonCore.Instance().Core.Account != null && CSingletonCore.Instance().Core.Account.CurHero != null && CSingletonCore.Instance().Core.Account.CurHero.UnitAiMgr != null)
                {
                    CSingletonCore.Instance().Core.Account.CurHero.UnitAiMgr.StopSkillImmediately();
                }

                CSingletonCore.Instance().Core.PathMgr.StopMove(CSingletonCore.Instance().Core.Account.CurHero, true);

                CutSceneMessage oMsg = new CutSceneMessage(this.csID);
                CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(oMsg);
            }

            // Every path, skipped or not, reports success.
            return true;
        }
    }
}
