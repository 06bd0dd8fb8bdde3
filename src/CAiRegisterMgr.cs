/*
 * Registers a fixed list of script actions and then a fixed list of script conditions with one AI
 * controller, building a fresh instance of each. Every registration result is checked, and the
 * first one the controller refuses ends the method with false, so no later type is registered. A
 * null controller returns false before anything is registered. True comes back only after the last
 * condition is accepted. Earlier registrations are not undone when a later one fails.
 */
using OBBENOR;

/// <summary>
/// Has no fields, so each call works only on the controller it is given and builds new instances
/// every time.
/// </summary>
public class CAiRegisterMgr
{
    /// <summary>
    /// Returns true only when every registration succeeded. A false result cannot tell which type
    /// failed, because each failure branch returns the same value.
    /// </summary>
    public static bool RegisterAllAi(IAiController pAiController)
    {
        // This null guard runs before any registration is attempted.
        if (pAiController == null)
        {
            return false;
        }
        
        // Every instance here comes from its parameterless constructor, so fields such as region
        // and group indexes start at 0.
        if (!pAiController.RegisterAction(new AICastSkill()))
        {
            return false;
        }

        // ActivatePreGroup and ActivateStaticNpc each take one region index and forward it to the
        // matching activate call on the room scene controller.
        if (!pAiController.RegisterAction(new ActivatePreGroup()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new ActivateStaticNpc()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new AttackNeighbor()))
        {
            return false;
        }

        // BeforeWuShuangGroup posts wave messages and, on WUSHUANG maps, advances the current
        // group. BeforeWuShuangRegion only defines a region index and does nothing when run.
        if (!pAiController.RegisterAction(new BeforeWuShuangGroup()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new BeforeWuShuangRegion()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new ChangeFollowPoint()))
        {
            return false;
        }

        // ChangeIsStartRegion passes its numeric tag straight to SetIsStartRegion.
        if (!pAiController.RegisterAction(new ChangeIsStartRegion()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new ChangeUnitSpeed()))
        {
            return false;
        }

        // CheckHeroChange runs three checks in order; CheckWait2AddWaves delegates to a single
        // controller method. Neither takes parameters.
        if (!pAiController.RegisterAction(new CheckHeroChange()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new CheckWait2AddWaves()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new ClearAiTarget()))
        {
            return false;
        }

        // CloseAllDoor needs no parameter, while CloseDoor needs a region index.
        if (!pAiController.RegisterAction(new CloseAllDoor()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new CloseDoor()))
        {
            return false;
        }

        // CreateNpcGroup defines region then group; CreatePreGroup and CreateStaticNpc each take
        // only a region index.
        if (!pAiController.RegisterAction(new CreateNpcGroup()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new CreatePreGroup()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new CreateRandMoveDest()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new CreateStaticNpc()))
        {
            return false;
        }

        // EndOfflineArena casts its unit to CArenaSceneController, unlike the room-scene actions
        // around it, so it only works on arena units.
        if (!pAiController.RegisterAction(new EndOfflineArena()))
        {
            return false;
        }

        // FailCampaign takes no parameters and calls OnFailCampaign on the room controller.
        if (!pAiController.RegisterAction(new FailCampaign()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetAfterSkillNappTime()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetAiTarget()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetAreanWaitTime()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetBulletSkillID()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetBulletTarget()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetCheckMoveNappIntervalTime()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetCurGroupIndex()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetCurRegionIndex()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetGeneralSkillID()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetGeneralSkillRange()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetHuntRange()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetMoveDestPosX()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetMoveDestPosZ()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetMoveNappRate()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetMoveNappTime()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetNextRegionIndex()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetNextSkill()))
        {
            return false;
        }

        // GetNpcGroupCount and GetRegionCount return their numbers through m_dReturn and leave the
        // scene unchanged.
        if (!pAiController.RegisterAction(new GetNpcGroupCount()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetRand()))
        {
            return false;
        }

        // GetRegionCount needs no parameter and reads RegionCount from the room controller.
        if (!pAiController.RegisterAction(new GetRegionCount()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetRegionPosX()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetRegionPosY()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetSkillNappRate()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetSkillNappTime()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetSkillRange()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetUnitDistance()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetUnitPosX()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetUnitPosZ()))
        {
            return false;
        }

        // The three wait-time getters behave differently. The end wait comes from the scene, the
        // group wait is the fight start time times 1000, and the region wait is always 0.
        if (!pAiController.RegisterAction(new GetWaitTimeBeforeEnd()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetWaitTimeBeforeGroup()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetWaitTimeBeforeRegion()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new GetWanderRange()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new HeroPositionX()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new HeroPositionZ()))
        {
            return false;
        }
            if (!pAiController.RegisterAction(new IsTargerUnitDead()))
        {
            return false;
        }

        // KillAllNpc works through the controller's Scene, not through a controller method.
        if (!pAiController.RegisterAction(new KillAllNpc()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new MoveBackBeforeCast()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new MoveTo()))
        {
            return false;
        }

        // The two finish actions each forward a single number, a total group count or a region ID,
        // to the room controller.
        if (!pAiController.RegisterAction(new OnFinishRoomSceneGroup()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new OnFinishRoomSceneRegion()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new OpenDoor()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new PlayChat()))
        {
            return false;
        }
            if (!pAiController.RegisterAction(new PlayCutScene()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new PlayIdleOnStand()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new RandMoveDestX()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new RandMoveDestZ()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new ReleaseLastAttackPoint()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new RotateToAttackTarget()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new SelectAttackTarget()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new SelectClosestBattleNpc()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new SelectMoveDestPosBySkill()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new SelectSkill()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new SetHasAttacked()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new SetNpcActivate()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new SetUnitState()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new StartAfraid()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new StartMove()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new StartSmallJump()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new StopMe()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new StopMove()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new StopSkillAfterThisState()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new StopSkillImmediately()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new WanderMove()))
        {
            return false;
        }

        if (!pAiController.RegisterAction(new WinCampaign()))
        {
            return false;
        }

        // Conditions start here and use RegisterCondition, not RegisterAction; they answer through
        // _Check and not _Execute.
        if (!pAiController.RegisterCondition(new AlawaysAim()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new AutoSteering()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new CanCastSkill()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new CanInterruptible()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new CanMove()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new CanMoveWithoutSkill()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new CheckBullet()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new CheckCastSkillDistance()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new CheckDistance()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new CheckTargetFaction()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new CheckTimeLimit()))
        {
            return false;
        }
        
        if (!pAiController.RegisterCondition(new HasBattleNpcInArea()))
        {
            return false;
        }

        // HasPlayer takes a region index and asks whether a player is in that region.
        if (!pAiController.RegisterCondition(new HasPlayer()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new HasPlayerInArea()))
        {
            return false;
        }
        

        // IsAllEnemyDead needs an arena controller. IsAllHeroDead accepts any scene controller and
        // returns false once a room scene is won.
        if (!pAiController.RegisterCondition(new IsAllEnemyDead()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new IsAllHeroDead()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new IsCastByAi()))
        {
            return false;
        }
        

        if (!pAiController.RegisterCondition(new IsCasting()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new IsDead()))
        {
            return false;
        }
            // IsFinishThishRegion compares a region and group pair with the server-completed
            // progress on the room controller.
            if (!pAiController.RegisterCondition(new IsFinishThishRegion()))
        {
            return false;
        }
         

        if (!pAiController.RegisterCondition(new IsGroupClear()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new IsLastPointWalkable()))
        {
            return false;
        }

        // IsMissionStart ignores its unit and reads the singleton core's scene.
        if (!pAiController.RegisterCondition(new IsMissionStart()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new IsMoveBetweenRegion()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new IsMoving()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new IsStopMove()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new IsTooClose()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new RegionClear()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new RegionPreGroupClear()))
        {
            return false;
        }

        if (!pAiController.RegisterCondition(new RegionStaticNpcClear()))
        {
            return false;
        }

        // This is the last registration; reaching the return below means every action and
        // condition was accepted.
        if (!pAiController.RegisterCondition(new WinOnTimeout()))
        {
            return false;
        }

        //·µ»Řłɹ¦
        return true;
    }
}
