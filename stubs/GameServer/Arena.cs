// Stand-in for the game server's part in the arena-type modes (offline arena, revenge, ZhengBa,
// TaoHua): the enemy in the enter-scene notice of such a map, and TaoHua's enemy list in the ack
// of its enter request. The enemies are built from the shipped tables; the client fights them
// itself.
using System.Collections.Generic;

namespace GameServer
{
    public partial class CGameServer
    {
        private partial class CConnection
        {
            private TaoHuaData m_oTaoHuaData;       // the TaoHua enemy list last sent on this link

            /// <summary>
            /// The enemy of an arena-type map that the client fights offline: a new account with the
            /// hero team, or for a revenge (the request names the enemy) that account; in TaoHua the
            /// enemy of the list sent, at the index asked for.
            /// </summary>
            private void _AddEnemy(ushort wMapID, EnterSceneInfo oReq, NtfEnterSceneInfo oInfo)
            {
                MapCfg oMapCfg = m_pServer.Tables.MapCfgTable.GetMapCfg(wMapID);
                EMapType eMapType = oMapCfg != null ? oMapCfg.m_eMapType : EMapType.EMT_INVALID;
                if (eMapType == EMapType.EMT_OFFLINE_ARENA || eMapType == EMapType.EMT_ZHENGBA)
                {
                    oInfo.m_bIsRevenge = oReq.m_qwEnemyAccountID != 0;
                    oInfo.m_qwEnemyAccountID = oInfo.m_bIsRevenge ? oReq.m_qwEnemyAccountID : _NewAccountID();
                    oInfo.m_oEnemyHeros.AddRange(_EnemyTeam());
                }
                else if (eMapType == EMapType.EMT_TAOHUA)
                {
                    TaoHuaEnemyInfo oEnemy = m_oTaoHuaData.m_oEnemys[oReq.m_nTaoHuaIndex];
                    oInfo.m_qwEnemyAccountID = oEnemy.m_qwAccountID;
                    oInfo.m_oEnemyHeros.AddRange(oEnemy.m_oTeam);
                }
            }

            /// <summary>TaoHua entered: one enemy a stage of the shipped taohua.txt, none beaten yet.</summary>
            private void _OnEnterTaoHua()
            {
                PtcG2CAck_EnterTaoHua oAck = new PtcG2CAck_EnterTaoHua();
                oAck.m_bSuccess = true;
                int nStages = m_pServer.Tables.TaoHuaTable.GetTaoHua(1).m_oMapID.Count;
                for (int i = 0; i < nStages; ++i)
                {
                    TaoHuaEnemyInfo oEnemy = new TaoHuaEnemyInfo();
                    oEnemy.m_qwAccountID = _NewAccountID();
                    oEnemy.m_strName = "account" + oEnemy.m_qwAccountID;
                    oEnemy.m_wLevel = 1;
                    oEnemy.m_nIndex = i;
                    oEnemy.m_oTeam = _EnemyTeam();
                    oAck.m_oTaoHuaData.m_oEnemys.Add(oEnemy);
                }
                m_oTaoHuaData = oAck.m_oTaoHuaData;
                _Send(PtcG2CAck_EnterTaoHua.PROTOCOL_TYPE, oAck);
            }

            private ulong _NewAccountID()
            {
                lock (m_pServer.m_oLock)
                {
                    return m_pServer.m_qwNextAccountID++;
                }
            }

            /// <summary>An enemy team: the first hero row of the shipped Role.txt, at level 1 as a new account's hero.</summary>
            private List<HeroInfo> _EnemyTeam()
            {
                List<HeroInfo> oTeam = new List<HeroInfo>();
                foreach (RoleTableCfg oRole in m_pServer.Tables.RoleTable.GetAllTableCfgSortByLine().Values)
                {
                    if (oRole.m_eUnitType == EUnitType.EUT_HERO)
                    {
                        HeroInfo oHero = new HeroInfo();
                        oHero.m_dwTemplateID = oRole.m_dwID;
                        oHero.m_wLevel = 1;
                        oHero.m_wStarLevel = 1;
                        oHero.m_wKungfuLevel = 1;
                        oTeam.Add(oHero);
                        break;
                    }
                }
                return oTeam;
            }
        }
    }
}
