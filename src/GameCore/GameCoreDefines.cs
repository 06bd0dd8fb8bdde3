/*
 * Collects the shared game-core enums, the scene entry and leave delegates, and small interfaces
 * for copying objects and receiving team events. Every enum value is written out explicitly, so
 * reordering members does not change their numbers.
 */
namespace GameCore
{
    public enum EChangeHeroResult
    {
        Success     = 0,
        Again       = 1,
        Fail        = 2,
        Wait        = 3,
    }

    public enum EEventType
    {
        EVENT_INVALID                   = 0,
        EVENT_MOVETO                    = 1,
        EVENT_START_MOVE                = 2,
        EVENT_NEW_UNIT                  = 3,
        EVENT_UNIT_LEAVE                = 4,
        EVENT_CAST_SKILL                = 5,
        EVENT_CAST_SKILL_END            = 6,
        EVENT_SKILL_HIT                 = 7,
        EVENT_DOOR_CHANGE               = 8,
        EVENT_ATTRIBUTE_CHANGED         = 9,
        EVENT_UNIT_DIED                 = 10,
        EVENT_SCALE_SKILL_TIME          = 11,
        EVENT_SKILL_HURT                = 12,
        EVENT_FINISH_ROOM_SCENE_GROUP   = 13,
        EVENT_FINISH_ROOM_SCENE_REGION  = 14,
        EVENT_CHAT_MSG_COMING           = 15,
    }

    public enum ELockReason
    {
        ELR_UNITY       = 0,
        ELR_CHARGE      = 1,
        ELR_SKILL       = 2,
        ELR_STOP        = 3,
        ELR_SMALLJUMP   = 4,
        ELR_OTHER       = 5,
    }

    /// <summary>
    /// The enter and leave handlers have the same signature: the unit, then the scene it enters or
    /// leaves.
    /// </summary>
    public delegate void EnteredSceneHandler(CUnit unit, CScene scene);
    public delegate void LeavingSceneHandler(CUnit unit, CScene scene);

    /// <summary>
    /// Returns object, so callers must cast the copy back to its concrete type.
    /// </summary>
    internal interface IDeepCopy
    {
        object DeepCopy();
    }

    internal interface IShallowCopy
    {
        object ShallowCopy();
    }

    /// <summary>
    /// Each method takes the team type and team ID first. The leave and leader-change callbacks
    /// also pass the previous leader's ID and a reason value.
    /// </summary>
    public interface ITeamCallBack
    {
        void OnCreateTeam(ETeamType nTeamType, uint dwTeamID);
        void OnJoinTeam(ETeamType nTeamType, uint dwTeamID, TeamMemberData roTeamMemberData, uint dwTeamPos);
        void OnLeaveTeam(ETeamType nTeamType, uint dwTeamID, ulong qwOldLeaderID, TeamMemberData roTeamMemberData, ELeaveTeamReason nLeaveTeamReason);
        void OnChangeLeader(ETeamType nTeamType, uint dwTeamID, ulong qwOldLeaderID, ulong qwNewLeaderID, ETeamChangeLeaderReason nTeamChangeLeaderReason);
        void OnDestroyTeam(ETeamType nTeamType, uint dwTeamID);
    }
}
