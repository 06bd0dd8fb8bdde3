// Stand-in for the game server's TianTi ladder queue: a queue apply is answered and matched at
// once with the enter-scene prompt; the accepted prompt enters the ladder map (the shipped
// EMT_REAL_ARENA map). The online fight in that scene is the server's and is not played here.

namespace GameServer
{
    public partial class CGameServer
    {
        private partial class CConnection
        {
            private ulong m_qwQueueSceneID;      // the scene of the last prompt, until answered

            /// <summary>
            /// After the queue apply (RPC 290, default result), the prompt at once to enter the
            /// matched scene: queue ID is the queue type in its upper 16 bits and the config ID
            /// below, the role data the applying account's.
            /// </summary>
            private void _SendQueuePrompt(QueueApplyArg oArg)
            {
                PtcM2CReq_QueueEnterSceneConfirm oPrompt = new PtcM2CReq_QueueEnterSceneConfirm();
                oPrompt.m_dwQueueID = ((uint)oArg.m_eQueueType << 16) | oArg.m_wQueueCfgID;
                lock (m_pServer.m_oLock)
                {
                    oPrompt.m_qwSceneID = m_pServer.m_qwNextSceneID++;
                }
                RoleQueueData oRole = new RoleQueueData();
                oRole.m_qwAccountID = m_pSession.m_qwAccountID;
                oRole.m_strName = m_pSession.m_strAccountName;
                oRole.m_wLevel = 1;
                oPrompt.m_oVecRoleQueueData.Add(oRole);
                m_qwQueueSceneID = oPrompt.m_qwSceneID;
                m_pServer.Log("GameServer: queue " + oPrompt.m_dwQueueID + " matched, enter scene " + oPrompt.m_qwSceneID + "?");
                _Send(PtcM2CReq_QueueEnterSceneConfirm.PROTOCOL_TYPE, oPrompt);
            }

            /// <summary>The answer to the prompt for its scene: accepted, the ladder map is entered in that scene; declined, the match is dropped.</summary>
            private void _OnQueueEnterSceneConfirm(CFrame oFrame)
            {
                PtcC2MAck_QueueEnterSceneConfirm oAck = new PtcC2MAck_QueueEnterSceneConfirm();
                oFrame.m_oBody.UnMarshal(oAck);
                if (oAck.m_qwSceneID != m_qwQueueSceneID)
                {
                    m_pServer.Log("GameServer: queue scene " + oAck.m_qwSceneID + " not offered");
                    return;
                }
                m_qwQueueSceneID = 0;
                if (!oAck.m_bAccepted)
                {
                    m_pServer.Log("GameServer: queue scene " + oAck.m_qwSceneID + " declined");
                    return;
                }
                ushort wMapID = m_pServer._FirstMapOfType(EMapType.EMT_REAL_ARENA);
                if (wMapID != 0)
                {
                    _SendEnterScene(wMapID, new NtfEnterSceneInfo(), oAck.m_qwSceneID);
                }
            }
        }
    }
}
