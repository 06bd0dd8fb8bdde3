/*
 * Defines the base type for all protocols and a registry that decides, for each protocol ID, which
 * protocol or RPC template exists. The registry also records whether that ID may be sent or
 * received and whether it is an RPC client or server. CProtocolInfoMgr.Init builds this in a fixed
 * order. It copies templates from the config manager, checks them against the configured send and
 * receive ID sets, registers the built-in system protocols, then adds send and receive flags onto
 * the CProtocolInfo entry for each ID. A failure before the flag step calls UnInit, which nulls
 * the maps so that the lookups return false or null. Send-argument objects are cached per ID and
 * reused.
 */
using System;
namespace OBBENOR
{
    public abstract class CProtocol : CData           // 缺省构造, 构造时传入ProtocolID
    {
        /// <summary>
        /// Not set by the constructor; CPeerLink assigns it just before calling Process.
        /// </summary>
        protected INetServerProcessor m_pNetServerProcessor;
        protected uint m_dwProtocolID;
        /// <summary>
        /// The registry checks that each template's map key equals this ID, so a subclass must pass
        /// its own distinct ID.
        /// </summary>
        public CProtocol(uint dwProtocolID = 0)
        {
            m_dwProtocolID = dwProtocolID;
        }

        public uint GetProtocolID()
        {
            return m_dwProtocolID;
        }

        /// <summary>
        /// Does nothing by default; subclasses override it to handle a received protocol for the
        /// given link.
        /// </summary>
        public virtual void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
        }

        public void SetNetServerProcessor(INetServerProcessor pNetServerProcessor)
        {
            m_pNetServerProcessor = pNetServerProcessor;
        }

        public INetServerProcessor GetNetServerProcessor()
        {
            return m_pNetServerProcessor;
        }

        public virtual bool IsCanCache()
        {
            return false;
        }
    }

    /// <summary>
    /// Holds the permission bits for one ID; flags are only ever ORed in, so a later SetFlag or
    /// SetRpcFlag adds a right and never removes one.
    /// </summary>
    internal class CProtocolInfo
    {
        private EProtocolFlag m_eProtocolFlag;
        private ERpcFlag m_eRpcFlag;

        public CProtocolInfo()
        {
            m_eProtocolFlag = EProtocolFlag.EPF_INVALID;
            m_eRpcFlag = ERpcFlag.ERF_INVALID;
        }

        public void SetFlag(EProtocolFlag eProtocolFlag)
        {
            m_eProtocolFlag |= eProtocolFlag;
        }

        /// <summary>
        /// Tests a single bit, so other flags set on the same entry do not affect the answer.
        /// </summary>
        public bool CanSend()
        {
            return (m_eProtocolFlag & EProtocolFlag.EPF_CAN_SEND) != 0;
        }

        public bool CanRecv()
        {
            return (m_eProtocolFlag & EProtocolFlag.EPF_CAN_RECV) != 0;
        }

        public void SetRpcFlag(ERpcFlag eRpcFlag)
        {
            m_eRpcFlag |= eRpcFlag;
        }

        public bool IsRpcClient()
        {
            return (m_eRpcFlag & ERpcFlag.ERF_CLIENT) != 0;
        }

        public bool IsRpcServer()
        {
            return (m_eRpcFlag & ERpcFlag.ERF_SERVER) != 0;
        }
    }

    public class CProtocolInfoMgr
    {
        /// <summary>
        /// IsSystemProtocol treats IDs 0 through 19 as system protocols.
        /// </summary>
        public const uint MAX_SYSTEM_PROTOCAL_ID = 20;
        private CNetServerProcessor m_pNetServerProcessor;
        private System.Collections.Generic.Dictionary<uint, CProtocolInfo> m_oDicProtocolInfo;
        /// <summary>
        /// Cache of reusable send-argument objects, one per ID; it is created at construction and,
        /// unlike the other maps, is not reset by UnInit.
        /// </summary>
        private System.Collections.Generic.Dictionary<uint, CData> m_oMapSendArgTemplate = new System.Collections.Generic.Dictionary<uint, CData>();
        /// <summary>
        /// Keyed by protocol ID; after a successful Init it holds both the configured templates and
        /// the system protocol templates.
        /// </summary>
        private System.Collections.Generic.Dictionary<uint, CProtocol> m_oMapProtocolTemplate;
        private System.Collections.Generic.Dictionary<uint, CRpc> m_oMapRpcTemplate;

        public CProtocolInfoMgr()
        {
            m_pNetServerProcessor = null;
        }

        public bool IsSystemProtocol(uint dwProtocolID)
        {
            return dwProtocolID < MAX_SYSTEM_PROTOCAL_ID;
        }

        /// <summary>
        /// Calls UnInit first so that a repeated Init starts from empty maps. The processor is
        /// stored before _InitData because the RPC instances receive it while they are being
        /// created.
        /// </summary>
        public bool Init(IProtocolCfgMgr pProtocolCfgMgr, CNetServerProcessor pNetServerProcessor)
        {
            UnInit();
            m_oDicProtocolInfo = new System.Collections.Generic.Dictionary<uint, CProtocolInfo>();
            m_oMapProtocolTemplate = new System.Collections.Generic.Dictionary<uint, CProtocol>();
            m_oMapRpcTemplate = new System.Collections.Generic.Dictionary<uint, CRpc>();
            m_pNetServerProcessor = pNetServerProcessor;

            if (!this._InitData(pProtocolCfgMgr))
            {
                UnInit();
                return false;
            }
            // Runs before the system protocols are added, so the configured send and receive sets
            // are checked only against the configured templates.
            if (!this._CheckProtocolCfg(pProtocolCfgMgr.GetSendProtocolInfo(), pProtocolCfgMgr.GetRecvProtocolInfo()))
            {
                UnInit();
                return false;
            }
            // Fails if a configured protocol or RPC already uses one of the system IDs.
            if (!this._InitSystemProtocol())
            {
                UnInit();
                return false;
            }
            // Send flags are applied before receive flags; both passes only OR bits in, so an ID
            // in both sets ends up with both rights.
            _InitSendProtocolInfo(pProtocolCfgMgr.GetSendProtocolInfo());
            _InitRecvProtocolInfo(pProtocolCfgMgr.GetRecvProtocolInfo());
            return true;
        }

        public void UnInit()
        {
            m_pNetServerProcessor = null;
            m_oDicProtocolInfo = null;
            m_oMapProtocolTemplate = null;
            m_oMapRpcTemplate = null;
        }

        /// <summary>
        /// Returns false for unknown IDs and for every ID after a failed Init or after UnInit; the
        /// three checks below follow the same rule.
        /// </summary>
        public bool CanSend(uint dwProtocolID)
        {
            CProtocolInfo pProtocolInfo = _GetProtocolInfo(dwProtocolID);
            if (pProtocolInfo == null)
            {
                return false;
            }
            return pProtocolInfo.CanSend();
        }

        public bool CanRecv(uint dwProtocolID)
        {
            CProtocolInfo pProtocolInfo = _GetProtocolInfo(dwProtocolID);
            if (pProtocolInfo == null)
            {
                return false;
            }
            return pProtocolInfo.CanRecv();
        }

        public bool IsRpcClient(uint dwProtocolID)
        {
            CProtocolInfo pProtocolInfo = _GetProtocolInfo(dwProtocolID);
            if (pProtocolInfo == null)
            {
                return false;
            }
            return pProtocolInfo.IsRpcClient();
        }

        public bool IsRpcServer(uint dwProtocolID)
        {
            CProtocolInfo pProtocolInfo = _GetProtocolInfo(dwProtocolID);
            if (pProtocolInfo == null)
            {
                return false;
            }
            return pProtocolInfo.IsRpcServer();
        }

        /// <summary>
        /// Requires every template to be stored under its own ID and no ID to appear in both maps.
        /// A shared ID makes the union smaller than the two counts added: protocol 30 and RPC 30
        /// give a set of 1 against a count of 2. Every configured send or receive ID must name a
        /// template, and an empty send or receive set passes.
        /// </summary>
        private bool _CheckProtocolCfg(SortedSet<uint> oSetSendProtocolInfo, SortedSet<uint> oSetRecvProtocolInfo)
        {
            SortedSet<uint> oSetAllProtocolInfo = new SortedSet<uint>();
            foreach (System.Collections.Generic.KeyValuePair<uint, CProtocol> item in m_oMapProtocolTemplate)
            {
                if (item.Value == null)
                {
                    return false;
                }
                if (item.Key != item.Value.GetProtocolID())
                {
                    return false;
                }
                oSetAllProtocolInfo.Add(item.Key);
            }
            foreach (System.Collections.Generic.KeyValuePair<uint, CRpc> item in m_oMapRpcTemplate)
            {
                if (item.Value == null)
                {
                    return false;
                }
                if (item.Key != item.Value.GetProtocolID())
                {
                    return false;
                }
                oSetAllProtocolInfo.Add(item.Key);
            }
            if (oSetAllProtocolInfo.Count != m_oMapRpcTemplate.Count + m_oMapProtocolTemplate.Count)
            {
                return false;
            }
            foreach (uint dwProtocolID in oSetSendProtocolInfo)
            {
                if (!oSetAllProtocolInfo.Contains(dwProtocolID))
                {
                    return false;
                }
            }
            foreach (uint dwProtocolID in oSetRecvProtocolInfo)
            {
                if (!oSetAllProtocolInfo.Contains(dwProtocolID))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each config template is asked for a fresh instance, so the registry holds its own
        /// objects rather than the config's. Protocols are keyed by the new instance's ID and RPCs
        /// by the config template's ID; a duplicate ID within either map fails.
        /// </summary>
        private bool _InitData(IProtocolCfgMgr pProtocolCfgMgr)
        {
            if (pProtocolCfgMgr == null)
            {
                return false;
            }
            if (pProtocolCfgMgr.GetRecvProtocolInfo() == null)
            {
                return false;
            }
            if (pProtocolCfgMgr.GetSendProtocolInfo() == null)
            {
                return false;
            }
            if (pProtocolCfgMgr.GetAllProtocolTemplate() == null)
            {
                return false;
            }
            if (pProtocolCfgMgr.GetAllRpcTemplate() == null)
            {
                return false;
            }

            {
                System.Collections.Generic.SortedDictionary<uint, CProtocol> roMap = pProtocolCfgMgr.GetAllProtocolTemplate();
                foreach (System.Collections.Generic.KeyValuePair<uint, CProtocol> item in roMap)
                {
                    CProtocol pProtocol = (CProtocol)item.Value.CreateData();
                    if (pProtocol == null)
                    {
                        return false;
                    }
                    if (m_oMapProtocolTemplate.ContainsKey(pProtocol.GetProtocolID()))
                    {
                        return false;
                    }
                    m_oMapProtocolTemplate.Add(pProtocol.GetProtocolID(), pProtocol);
                }
            }

            {
                System.Collections.Generic.SortedDictionary<uint, CRpc> roMap = pProtocolCfgMgr.GetAllRpcTemplate();
                foreach (System.Collections.Generic.KeyValuePair<uint, CRpc> item in roMap)
                {
                    CRpc pRpc = item.Value.Create();
                    if (pRpc == null)
                    {
                        return false;
                    }
                    // This is where each RPC instance receives the server processor, which is why
                    // Init stores the processor before calling this method.
                    pRpc.SetNetServerProcessor(m_pNetServerProcessor);
                    if (m_oMapRpcTemplate.ContainsKey(item.Value.GetProtocolID()))
                    {
                        return false;
                    }
                    m_oMapRpcTemplate.Add(item.Value.GetProtocolID(), pRpc);
                }
            }
            return true;
        }

        /// <summary>
        /// Registers nine built-in protocols in order and stops at the first failure; each one gets
        /// both send and receive rights whatever the configured sets say.
        /// </summary>
        private bool _InitSystemProtocol()
        {
            CProtocol pProtocol = new CPtcKeepLive();
            if (!_RegisterSystemProtocol(pProtocol))
            {
                return false;
            }
            pProtocol = new CPtcKeepLiveAck();
            if (!_RegisterSystemProtocol(pProtocol))
            {
                return false;
            }
            pProtocol = new CPtcSendSessionID();
            if (!_RegisterSystemProtocol(pProtocol))
            {
                return false;
            }
            pProtocol = new CPtcNewSessionSuccess();
            if (!_RegisterSystemProtocol(pProtocol))
            {
                return false;
            }
            pProtocol = new CPtcCloseSession();
            if (!_RegisterSystemProtocol(pProtocol))
            {
                return false;
            }
            pProtocol = new CPtcSessionClosedNotify();
            if (!_RegisterSystemProtocol(pProtocol))
            {
                return false;
            }
            pProtocol = new CPtcReconnectSessionSuccess();
            if (!_RegisterSystemProtocol(pProtocol))
            {
                return false;
            }
            pProtocol = new CPtcAckRecvSeq();
            if (!_RegisterSystemProtocol(pProtocol))
            {
                return false;
            }
            pProtocol = new CPtcReqRecvSeq();
            if (!_RegisterSystemProtocol(pProtocol))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rejects an ID that is already in any of the three maps, so a system ID cannot be shared
        /// with a configured protocol or RPC.
        /// </summary>
        private bool _RegisterSystemProtocol(CProtocol pProtocol)
        {
            if (pProtocol == null)
            {
                return false;
            }
            if (pProtocol.GetProtocolID() > MAX_SYSTEM_PROTOCAL_ID)
            {
                return false;
            }
            if (m_oMapRpcTemplate.ContainsKey(pProtocol.GetProtocolID()))
            {
                return false;
            }
            if (m_oMapProtocolTemplate.ContainsKey(pProtocol.GetProtocolID()))
            {
                return false;
            }
            if (m_oDicProtocolInfo.ContainsKey(pProtocol.GetProtocolID()))
            {
                return false;
            }
            m_oMapProtocolTemplate.Add(pProtocol.GetProtocolID(), pProtocol);
            CProtocolInfo info = new CProtocolInfo();
            info.SetFlag(EProtocolFlag.EPF_CAN_RECV);
            info.SetFlag(EProtocolFlag.EPF_CAN_SEND);
            m_oDicProtocolInfo.Add(pProtocol.GetProtocolID(), info);
            return true;
        }

        /// <summary>
        /// Applies the same checks and flags as _RegisterSystemProtocol but stores the entry in the
        /// RPC map.
        /// </summary>
        private bool _RegisterSystemRpc(CRpc pRpc)
        {
            if (pRpc == null)
            {
                return false;
            }
            if (pRpc.GetProtocolID() > MAX_SYSTEM_PROTOCAL_ID)
            {
                return false;
            }
            if (m_oMapRpcTemplate.ContainsKey(pRpc.GetProtocolID()))
            {
                return false;
            }
            if (m_oMapProtocolTemplate.ContainsKey(pRpc.GetProtocolID()))
            {
                return false;
            }
            if (m_oDicProtocolInfo.ContainsKey(pRpc.GetProtocolID()))
            {
                return false;
            }
            m_oMapRpcTemplate.Add(pRpc.GetProtocolID(), pRpc);
            CProtocolInfo info = new CProtocolInfo();
            info.SetFlag(EProtocolFlag.EPF_CAN_RECV);
            info.SetFlag(EProtocolFlag.EPF_CAN_SEND);
            m_oDicProtocolInfo.Add(pRpc.GetProtocolID(), info);
            return true;
        }

        /// <summary>
        /// Creates an info entry for any ID that has none. A sent RPC ID is the client side and
        /// must also receive the reply, so it gains receive rights too: RPC ID 100 in the send set
        /// ends with CanSend, CanRecv and IsRpcClient all true.
        /// </summary>
        private void _InitSendProtocolInfo(SortedSet<uint> oSetSendProtocolInfo)
        {
            foreach (uint dwProtocolID in oSetSendProtocolInfo)
            {
                CProtocolInfo info = _GetProtocolInfo(dwProtocolID);
                if (info == null)
                {
                    info = new CProtocolInfo();
                    m_oDicProtocolInfo.Add(dwProtocolID, info);
                }
                info.SetFlag(EProtocolFlag.EPF_CAN_SEND);
                if (m_oMapRpcTemplate.ContainsKey(dwProtocolID))
                {
                    info.SetRpcFlag(ERpcFlag.ERF_CLIENT);
                    info.SetFlag(EProtocolFlag.EPF_CAN_RECV);
                }
            }
        }

        /// <summary>
        /// Mirrors the send pass: a received RPC ID is the server side and must send the reply, so
        /// it gains send rights and the server flag. An RPC ID in both sets ends up as both client
        /// and server.
        /// </summary>
        private void _InitRecvProtocolInfo(SortedSet<uint> oSetRecvProtocolInfo)
        {
            foreach (uint dwProtocolID in oSetRecvProtocolInfo)
            {
                CProtocolInfo info = _GetProtocolInfo(dwProtocolID);
                if (info == null)
                {
                    info = new CProtocolInfo();
                    m_oDicProtocolInfo.Add(dwProtocolID, info);
                }
                info.SetFlag(EProtocolFlag.EPF_CAN_RECV);
                if (m_oMapRpcTemplate.ContainsKey(dwProtocolID))
                {
                    info.SetRpcFlag(ERpcFlag.ERF_SERVER);
                    info.SetFlag(EProtocolFlag.EPF_CAN_SEND);
                }
            }
        }

        /// <summary>
        /// Returns null both before Init and for unknown IDs; GetRpcTemplate behaves the same way.
        /// </summary>
        public CProtocol GetProtocolTemplate(uint dwProtocolID)
        {
            if (m_oMapProtocolTemplate == null)
            {
                return null;
            }
            CProtocol pProtocol = null;
            if (!m_oMapProtocolTemplate.TryGetValue(dwProtocolID, out pProtocol))
            {
                return null;
            }
            return pProtocol;
        }

        public CRpc GetRpcTemplate(uint dwRpcID)
        {
            if (m_oMapRpcTemplate == null)
            {
                return null;
            }
            CRpc pRpc = null;
            if (!m_oMapRpcTemplate.TryGetValue(dwRpcID, out pRpc))
            {
                return null;
            }
            return pRpc;
        }

        /// <summary>
        /// On the first request for an ID, builds an argument object from the protocol template, or
        /// from the RPC's argument if no protocol has that ID, and caches it. Every later call
        /// returns that same object, so a caller must be done with it before asking for the same ID
        /// again. Unknown IDs return null and are not cached.
        /// </summary>
        public CData GetSendProtocolTemplate(uint dwProtocolID)
        {
            CData pData = null;
            if (!m_oMapSendArgTemplate.TryGetValue(dwProtocolID, out pData))
            {
                CProtocol pProtocol = null;
                CRpc pRpc = null;

                pProtocol = GetProtocolTemplate(dwProtocolID);
                pRpc = GetRpcTemplate(dwProtocolID);

                if (pProtocol == null && pRpc == null)
                {
                    return null;
                }
                if (pProtocol != null)
                {
                    pData = pProtocol.CreateData();
                }
                else
                {
                    pData = pRpc.GetArg().CreateData();
                }

                m_oMapSendArgTemplate.Add(dwProtocolID, pData);
            }

            // Cleared on every call, including the first, so field values from a previous use do
            // not carry into a new send.
            pData.Clear();
            return pData;
        }

        private CProtocolInfo _GetProtocolInfo(uint dwProtocolID)
        {
            if (m_oDicProtocolInfo == null)
            {
                return null;
            }
            CProtocolInfo pProtocolInfo = null;
            if (!m_oDicProtocolInfo.TryGetValue(dwProtocolID, out pProtocolInfo))
            {
                return null;
            }
            return pProtocolInfo;
        }
    }


}
