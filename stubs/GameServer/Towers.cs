// Stand-in for the game server's part in the hundred towers and the guild guard (KaiFeng defence):
// a new account's tower attempt, and the guard's single challenge answered with the map it is
// fought on, from the shipped tables.

namespace GameServer
{
    public partial class CGameServer
    {
        private partial class CConnection
        {
            /// <summary>A new account's towers, as after the daily rollover: one attempt, at layer 1.</summary>
            private static void _NewTowersInfo(HundredsTowersInfo oInfo)
            {
                oInfo.m_dwLeftCount = 1;
                oInfo.m_dwCurrentLayer = 1;
            }

            /// <summary>The guard's single challenge: fought on the shipped KaiFeng defence map (no map if none ships).</summary>
            private SingleChallengeRes _SingleChallengeResult()
            {
                SingleChallengeRes oChallengeRes = new SingleChallengeRes();
                oChallengeRes.m_wMapID = m_pServer._FirstMapOfType(EMapType.EMT_DEFEND_KAIFENG);
                oChallengeRes.m_eResult = oChallengeRes.m_wMapID != 0 ? ECliRetCode.ECRC_SUCCESS : ECliRetCode.ECRC_GUILD_DEFEND_KAIFENG_NO_MAP;
                m_pServer.Log("GameServer: single challenge on map " + oChallengeRes.m_wMapID);
                return oChallengeRes;
            }
        }
    }
}
