// Stand-in for the game server's part in the hundred towers and the guild guard (KaiFeng defence):
// a new account's tower attempt, and the guard's single challenge answered with the map it is
// fought on, from the shipped tables.
using System.Collections.Generic;
using OBBENOR;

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

            /// <summary>
            /// The result of an RPC of these modes, else null. The guard's single challenge is
            /// fought on the shipped KaiFeng defence map (no map if none ships).
            /// </summary>
            private CData _TowersResult(uint dwRpcID)
            {
                if (dwRpcID != RpcC2MReq_SingleChallenge.PROTOCOL_TYPE)
                {
                    return null;
                }
                SingleChallengeRes oChallengeRes = new SingleChallengeRes();
                oChallengeRes.m_eResult = ECliRetCode.ECRC_GUILD_DEFEND_KAIFENG_NO_MAP;
                foreach (KeyValuePair<ushort, MapCfg> oMap in m_pServer.Tables.MapCfgTable.GetAllMapCfg())
                {
                    if (oMap.Value.MapType == EMapType.EMT_DEFEND_KAIFENG)
                    {
                        oChallengeRes.m_eResult = ECliRetCode.ECRC_SUCCESS;
                        oChallengeRes.m_wMapID = oMap.Key;
                        break;
                    }
                }
                m_pServer.Log("GameServer: single challenge on map " + oChallengeRes.m_wMapID);
                return oChallengeRes;
            }
        }
    }
}
