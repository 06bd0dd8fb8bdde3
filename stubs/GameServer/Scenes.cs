// Stand-in for the game server's scene moves: it answers the client's leave request with the leave
// notice for the scene the session is in and puts the account back in the home map, and an entry
// into a scene leaves the session's current one first (CCore.OnEnterScene drops the old scene
// without tearing it down; the leave notice does, in CCore.OnLeaveScene).
namespace GameServer
{
    public partial class CGameServer
    {
        /// <summary>The home map: CCore.OnEnterScene/OnLeaveScene treat map 1 apart.</summary>
        private const ushort HOME_MAP_ID = 1;

        private partial class CConnection
        {
            private void _OnLeaveScene(CFrame oFrame)
            {
                _SendEnterScene(HOME_MAP_ID, new NtfEnterSceneInfo());
            }

            /// <summary>The leave notice for the session's current scene, if it is in one.</summary>
            private void _SendLeaveScene()
            {
                if (m_pSession.m_qwSceneID == 0)
                {
                    return;
                }
                m_pServer.Log("GameServer: leave scene " + m_pSession.m_qwSceneID + " map " + m_pSession.m_wMapID);
                PtcR2CNtf_LeaveScene oLeave = new PtcR2CNtf_LeaveScene();
                oLeave.m_qwSceneID = m_pSession.m_qwSceneID;
                oLeave.m_wMapID = m_pSession.m_wMapID;
                oLeave.m_qwAccountID = m_pSession.m_qwAccountID;
                _Send(PtcR2CNtf_LeaveScene.PROTOCOL_TYPE, oLeave);
                m_pSession.m_qwSceneID = 0;
                m_pSession.m_wMapID = 0;
            }
        }
    }
}
