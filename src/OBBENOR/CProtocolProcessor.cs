/*
 * Runs the protocol layer for one peer link. On send, it hands protocols, RPC calls and raw byte
 * streams to a format processor. On receive, it decodes protocols and RPC frames and passes them
 * to the peer link, to Lua callbacks through the network callback, and to handlers registered in
 * the protocol config. Each outgoing RPC gets a handle from a per-processor counter and a pooled
 * CRpcTimer kept in a handle-to-timer map. That entry is removed, destroyed and returned to the
 * cache when a reply arrives or the timer fires. CRpcTag stores the handle and a caller flag in
 * one 32-bit word, and CRpcData frames that tag with its payload. The remaining CProtocol
 * subclasses are fixed-ID session-control messages.
 */
using System;
using System.Collections.Generic;

namespace OBBENOR
{
    public class CProtocolProcessor
    {
        /// <summary>
        /// Send(byte[]) passes raw bytes through only when this is true and returns false
        /// otherwise.
        /// </summary>
        private bool m_bStreamLink = false;

        public CPeerLink        m_pPeerLink;
        /// <summary>
        /// Created from the server processor's stream factory and cleared in the constructor, so
        /// every processor instance owns its own receive stream.
        /// </summary>
        public IOctetsStream    m_oRecvStream;

        /// <summary>
        /// Static, so a single value is shared by every processor instance rather than held per
        /// link.
        /// </summary>
        public static IOctetsStream m_oRecvStream2;
        public uint             m_dwNextProtocolID;
        public uint             m_dwNextProtocolLen;
        public bool          m_bHasNetSessionID;
        public bool          m_bhasReadHead;
        public bool          m_bHasPtcSeq;

        /// <summary>
        /// Pending outgoing RPCs keyed by handle. CallRpc and CallLuaRpc add entries. A reply, a
        /// timeout or UnInit removes them.
        /// </summary>
        private Dictionary<uint, CRpcTimer> m_oRpcTimerMgr;
        /// <summary>
        /// Incremented before each use, so the first handle issued is 1. Handles must stay below
        /// 0x80000000, because CRpcTag uses the top bit as the caller flag and masks it off on
        /// receive.
        /// </summary>
        private uint                        m_dwCurMaxRpcTimerID;

        public CNetServerProcessor  m_pNetServerProcessor;

        public byte[]            m_pSendBuf;
        public bool             m_bCompress;
        public bool             m_bSecurity;
        public ICompressor      m_pCompressor;
        public CSecurity        m_pEncryptor;
        public CSecurity        m_pDecryptor;

        /// <summary>
        /// Scratch tag that the receive paths create lazily and decode into again on every incoming
        /// RPC frame.
        /// </summary>
        private CRpcTag             m_oRpcTag;
        /// <summary>
        /// Outgoing frame reused by both call methods. Each call re-Inits it before sending, so
        /// nothing from the previous call is carried over.
        /// </summary>
        private CRpcData            m_pArgRpcData;

        /// <summary>
        /// Always set in the constructor. The null checks in the send and receive methods return
        /// false, or do nothing, if it is ever absent.
        /// </summary>
        private IProtocolFormatProcessor m_pProtocolFormatProcessor;

        /// <summary>
        /// Encryption and compression are chosen once here. With bEncrypt set, both directions
        /// share oEncryptKey but get separate cipher objects.
        /// </summary>
        public  CProtocolProcessor(bool bStreamLink, CPeerLink pPeerLink, CNetServerProcessor pNetServerProcessor,
                                    bool bEncrypt, bool bCompress, COctets oEncryptKey)
        {
            m_bStreamLink       = bStreamLink;
            m_pPeerLink         = pPeerLink;
            m_oRpcTimerMgr      = new Dictionary<uint, CRpcTimer>();
            m_pNetServerProcessor = pNetServerProcessor;

            m_oRecvStream       = pNetServerProcessor.CreateOctetsStream();
            m_oRecvStream.Clear();
            m_dwNextProtocolID  = 0;
            m_dwNextProtocolLen = 0;

            m_bhasReadHead      = false;
            m_bHasNetSessionID  = false;

            m_pProtocolFormatProcessor = new CProtocolFormatProcessor();

            m_bSecurity = false;
            if(bEncrypt)
            {
                // RC4 keeps keystream state that advances with every byte, so the encrypting and
                // decrypting sides need independent instances even with the same key.
                m_pEncryptor = new ARCFourSecurity();
                m_pEncryptor.SetParameter(oEncryptKey);
                m_pDecryptor = new ARCFourSecurity();
                m_pDecryptor.SetParameter(oEncryptKey);
                m_bSecurity = true;
            }

            m_bCompress = bCompress;

            if (m_bCompress)
            {
                // The algorithm comes from configuration, and a compressor exists only when
                // bCompress is true, so m_pCompressor stays null otherwise.
                m_pCompressor = CCompressor.CreateCompressor(ConfigDefine.NETWORK_COMPRESS_ALGRITHM);
            }
        }

        /// <summary>
        /// Stops every pending RPC timer and empties the map. The timers are neither destroyed nor
        /// returned to the RPC timer cache here.
        /// </summary>
        public void UnInit()
        {
            if(m_oRpcTimerMgr != null)
            {
                foreach(var keyValue in m_oRpcTimerMgr)
                {
                    m_pNetServerProcessor.GetTimerMgr().KillTimer(keyValue.Value);
                }
                m_oRpcTimerMgr.Clear();
            }
        }

        /// <summary>
        /// Sends with session ID 0 and the protocol's own ID.
        /// </summary>
        public bool     Send(CProtocol roProtocol, uint dwPtcSeq)
        {
            if(!Send(0, roProtocol.GetProtocolID(), roProtocol, dwPtcSeq))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends a pre-serialised body under the given ID, with session ID 0.
        /// </summary>
        public bool     Send(uint dwProtocolID, IOctetsStream roOctetsStream, uint dwPtcSeq)
        {
            if(!Send(0, dwProtocolID, roOctetsStream, dwPtcSeq))
            {
                return false;
            }

            return true;
        }

        public bool     Send(byte[] strStream)
        {
            if (!m_bStreamLink)
            {
                return false;
            }

            return m_pProtocolFormatProcessor.Send(this, strStream);
        }

        /// <summary>
        /// Starts a Lua-side RPC. The timer keeps its own copy of the request bytes so the timeout
        /// and reply callbacks can give them back to Lua. The frame sent is the tag with the caller
        /// flag set, followed by the raw request bytes. The result is the send result. If sending
        /// fails, the timer is still registered and will later fire OnRpcTimeOut.
        /// </summary>
        public bool     CallLuaRpc(uint dwRpcID, uint dwRpcTimeOut, string strRpcName, IOctetsStream roOctetsStream, uint dwPtcSeq)
        {
            CRpcTimer pRpcTimer = m_pNetServerProcessor.RpcTimerCacheObjMgr.GetObj();
            pRpcTimer.Init(true, dwRpcID, dwRpcTimeOut, strRpcName, null, roOctetsStream, this, m_pNetServerProcessor.GetTimerMgr());

            // Example: with the counter at 4, this call uses handle 5 and leaves the counter at 5.
            m_dwCurMaxRpcTimerID++;
            UInt32 dwRpcHandle  = m_dwCurMaxRpcTimerID;
            // Dictionary.Add throws on a duplicate key. This can only happen if CurMaxRpcTimerID
            // was set back to a value whose successors are still pending.
            m_oRpcTimerMgr.Add(dwRpcHandle, pRpcTimer);
            // Must come after Init, which resets the timer's handle to 0.
            pRpcTimer.SetRpcHandle(dwRpcHandle);

            if(null == m_pArgRpcData)
            {
                m_pArgRpcData   = new CRpcData();
            }
            m_pArgRpcData.Init(true, dwRpcHandle, null, roOctetsStream);

            return Send(0, dwRpcID, m_pArgRpcData, dwPtcSeq);
        }

        /// <summary>
        /// Starts a C#-side RPC of type dwRpcType. The call returns false without sending or
        /// registering anything if this side is not registered as a client for that type, or if no
        /// template exists. Otherwise the timer stores a decoded copy of roArg. The frame is the
        /// caller-flagged tag followed by roArg marshalled, sent under the RPC type as protocol ID.
        /// </summary>
        public bool     CallRpc(uint dwRpcType, CData roArg, uint dwPtcSeq)
        {
            if(!m_pNetServerProcessor.GetProtocolInfoMgr().IsRpcClient(dwRpcType))
            {
                return false;
            }

            CRpc pRpc = m_pNetServerProcessor.GetProtocolInfoMgr().GetRpcTemplate(dwRpcType);
            if (null == pRpc)
            {
                return false;
            }

            CRpcTimer pRpcTimer = m_pNetServerProcessor.RpcTimerCacheObjMgr.GetObj();
            // Passes false for the Lua flag, so Init copies roArg into a pooled argument object
            // instead of copying a byte stream.
            pRpcTimer.Init(false, pRpc.GetProtocolID(), pRpc.GetTimeOut(), pRpc.GetName(), roArg, null, this, m_pNetServerProcessor.GetTimerMgr());

            m_dwCurMaxRpcTimerID++;
            uint dwRpcHandle   = m_dwCurMaxRpcTimerID;
            m_oRpcTimerMgr.Add(dwRpcHandle, pRpcTimer);
            pRpcTimer.SetRpcHandle(dwRpcHandle);

            if(null == m_pArgRpcData)
            {
                m_pArgRpcData   = new CRpcData();
            }
            m_pArgRpcData.Init(true, dwRpcHandle, roArg, null);

            return Send(0, dwRpcType, m_pArgRpcData, dwPtcSeq);
        }

        /// <summary>
        /// Entry point for network bytes. These always take the decrypting path.
        /// </summary>
        public void     OnRecv(byte[] pData, int nLen)
        {
            _OnRecv(pData, nLen, true);
        }

        /// <summary>
        /// Called by CRpcTimer.OnTimer. For a C# RPC, the peer link is notified first. Lua is then
        /// asked through IsRpc whether the ID also has a Lua extension, and if so
        /// OnExtendRpcTimeOut runs. For a Lua RPC, Lua's OnRpcTimeOut gets the saved request bytes.
        /// Lua exceptions from the timeout callbacks are logged, not rethrown.
        /// </summary>
        public void     OnRpcTimeOut(bool bLuaRpc, uint dwRpcHandle, uint dwRpcID, CData roArg, IOctetsStream oOctetsStreamArg)
        {
            if(!bLuaRpc)
            {
                CRpc pRpc = m_pNetServerProcessor.GetProtocolInfoMgr().GetRpcTemplate(dwRpcID);
                if (null == pRpc)
                {
                    // An unknown template returns before the cleanup below, so the map entry and
                    // its timer are kept.
                    return;
                }

                m_pPeerLink.OnRpcTimeOut(pRpc, roArg);
                //LUA处理流程
                object[] LRetObjs = m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("IsRpc", dwRpcID);
                Boolean isRpc = false;
                if (null != LRetObjs && LRetObjs.Length >= 1)
                {
                    // Only the first returned value is read, as a Boolean. An empty or null result
                    // counts as false.
                    isRpc = (Boolean)LRetObjs[0];
                }

                if (isRpc)
                {
                    try
                    {
                        m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("OnExtendRpcTimeOut", m_pNetServerProcessor.NetworkCallBack, m_pPeerLink.GetTcpLinkID(), dwRpcID, roArg);
                    }
                    catch (Exception e)
                    {
                        CLogProcessor.Instance().LOG_WRN("OnRpcTimeOut, call OnExtendRpcTimeOut Error:{0}", e.ToString());
                    }
                }
            }
            else
            {
                try
                {
                    m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("OnRpcTimeOut", m_pNetServerProcessor.NetworkCallBack, m_pPeerLink.GetTcpLinkID(), dwRpcID, oOctetsStreamArg);
                }
                catch(Exception e)
                {
                    CLogProcessor.Instance().LOG_WRN("OnRpcTimeOut, call OnRpcTimeOut Error:{0}", e.ToString());
                }
            }

            // Cleanup runs after the callbacks, so they still see the timer's argument objects. A
            // handle already removed, for example by a reply that arrived first, ends here with no
            // further effect.
            CRpcTimer pRpcTimer = null;
            if (false == m_oRpcTimerMgr.TryGetValue(dwRpcHandle, out pRpcTimer))
            {
                return;
            }
            if (null == pRpcTimer)
            {
                return;
            }
            // The map entry is removed before Destructor, which hands the pooled argument back and
            // kills the timer. The timer itself then returns to the cache.
            m_oRpcTimerMgr.Remove(dwRpcHandle);
            pRpcTimer.Destructor();
            m_pNetServerProcessor.RpcTimerCacheObjMgr.Release(pRpcTimer);
        }

        public CNetServerProcessor GetNetServerProcessor()
        {
            return m_pNetServerProcessor;
        }

        /// <summary>
        /// Serialises a CData body through the format processor. The overloads taking fewer
        /// arguments forward here with session ID 0.
        /// </summary>
        public bool     Send(ulong qwSessionID, uint dwProtocolID, CData roProtocolData, uint dwPtcSeq)
        {
            if (null == m_pProtocolFormatProcessor)
            {
                return false;
            }

            return m_pProtocolFormatProcessor.Send(qwSessionID, this, dwProtocolID, roProtocolData, dwPtcSeq);
        }

        public bool     Send(ulong qwSessionID, uint dwProtocolID, IOctetsStream roOctetsStream, uint dwPtcSeq)
        {
            if (null == m_pProtocolFormatProcessor)
            {
                return false;
            }

            return m_pProtocolFormatProcessor.Send(qwSessionID, this, dwProtocolID, roOctetsStream, dwPtcSeq);
        }

        /// <summary>
        /// Sends an already framed stream as it stands through the format processor.
        /// </summary>
        public bool     Send(IOctetsStream roSendStream)
        {
            if (null == m_pProtocolFormatProcessor)
            {
                return false;
            }

            return m_pProtocolFormatProcessor.Send(this, roSendStream);
        }

        /// <summary>
        /// Decoding, and decrypting when asked, are left to the format processor, which starts
        /// reading at offset 0 of pData.
        /// </summary>
        private void    _OnRecv(byte[] pData, int nLen, bool bNeedDecrypt)
        {
            if (null == m_pProtocolFormatProcessor)
            {
                return;
            }

            m_pProtocolFormatProcessor._OnRecv(this, pData, 0, nLen, bNeedDecrypt);
        }

        /// <summary>
        /// Handles one incoming plain protocol. It returns false if decoding throws, and then no
        /// callback runs. Bytes left after the C# fields are a Lua extension. In that case Lua
        /// decides through IsOnlyLuaProcess whether the peer link is skipped, and Lua's
        /// ProcessProtocol then consumes the rest. Registered handlers always run afterwards. The
        /// return value reflects only the Lua step, and stays true when no bytes remain.
        /// </summary>
        public bool     _ProcessProtocol(IOctetsStream roRecvStream, CProtocol pProtocol)
        {
            try
            {
                roRecvStream.UnMarshal(pProtocol);
            }
            catch (Exception)
            {
                return false;
            }

            object[] LRetObjs = null;
            Boolean isOnlyLua = false;
            // Lua is consulted only when there are trailing bytes. A protocol with no extension
            // always reaches the peer link.
            if (!roRecvStream.eos())
            {
                LRetObjs = m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("IsOnlyLuaProcess", pProtocol.GetProtocolID());
                if (null != LRetObjs && LRetObjs.Length >= 1)
                {
                    isOnlyLua = (Boolean)LRetObjs[0];
                }

                if (!isOnlyLua)
                {
                    m_pPeerLink.OnRecvProtocol(pProtocol);
                }
            }
            else
            {
                m_pPeerLink.OnRecvProtocol(pProtocol);
            }

            bool bResult = true;
            LRetObjs = null;
            if (!roRecvStream.eos())
            {
                // LRetObjs is reset just above, so handlers receive Lua output from
                // ProcessProtocol only. They never receive the IsOnlyLuaProcess answer.
                bResult = _ProcessLuaProtocol(pProtocol.GetProtocolID(), roRecvStream, pProtocol, out LRetObjs);
            }

            List<ProtocolHandlerDelegate> oHandlers = m_pNetServerProcessor.ProtocolCfgMgr.GetProtocolHandlerDelegate(pProtocol.GetProtocolID());
            if (null != oHandlers)
            {
                for (int i = 0; i < oHandlers.Count; i++)
                {
                    if (null != LRetObjs && LRetObjs.Length > 1)
                    {
                        // Handlers get the second Lua return value when there is one, otherwise
                        // null. They run even when the Lua step failed.
                        oHandlers[i](pProtocol.GetProtocolID(), pProtocol, LRetObjs[1]);
                    }
                    else
                    {
                        oHandlers[i](pProtocol.GetProtocolID(), pProtocol, null);
                    }
                }
            }

            return bResult;
        }

        /// <summary>
        /// Calls Lua's ProcessProtocol with the link ID, protocol ID, the stream at its current
        /// position and the decoded C# object. Returns false if Lua leaves bytes unread or throws,
        /// and a thrown exception is logged. oResult keeps whatever Lua returned even when the
        /// unread-bytes check fails.
        /// </summary>
        public bool     _ProcessLuaProtocol(uint dwProtocol, IOctetsStream roRecvStream, CData pCSharpData, out object[] oResult)
        {
            oResult = null;
            try
            {
                oResult = m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("ProcessProtocol", m_pNetServerProcessor.NetworkCallBack, m_pPeerLink.GetTcpLinkID(), dwProtocol, roRecvStream, pCSharpData);
                if (!roRecvStream.eos())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                CLogProcessor.Instance().LOG_WRN("_ProcessLuaProtocol Error:{0}", e.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Handles a reply to a call made with CallLuaRpc. A frame flagged as a caller is rejected
        /// with false. A handle that is no longer pending, such as one already timed out, is
        /// ignored and returns true without reading further. Otherwise Lua's OnReplyRpc gets the
        /// original request bytes and the reply stream. The pending entry is always cleaned up,
        /// even if Lua throws.
        /// </summary>
        public bool     _ProcessLuaRpc(uint dwRpcID, IOctetsStream roRecvStream, CData pCSharpRes)
        {
            if (null == m_oRpcTag)
            {
                m_oRpcTag = new CRpcTag(false, 0);
            }
            CRpcTag oRpcTag = m_oRpcTag;

            try
            {
                roRecvStream.UnMarshal(oRpcTag);
            }
            catch (Exception)
            {
                return false;
            }

            if (oRpcTag.GetIsCaller())
            {
                return false;
            }

            CRpcTimer pRpcTimer = null;
            if (false == m_oRpcTimerMgr.TryGetValue(oRpcTag.GetRpcHandle(), out pRpcTimer))
            {
                return true;
            }

            // Reached only for a reply that matches a pending handle.
            m_pNetServerProcessor.NetworkCallBack.OnRecvPtc();

            object[] LRetObjs = null;
            try
            {
                LRetObjs = m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("OnReplyRpc", m_pNetServerProcessor.NetworkCallBack, m_pPeerLink.GetTcpLinkID(), dwRpcID, pRpcTimer.OctetsStreamArg, roRecvStream);

                List<RpcHandlerDelegate> oHandlers = m_pNetServerProcessor.ProtocolCfgMgr.GetRpcHandlerDelegate(dwRpcID);
                if (null != oHandlers)
                {
                    for (int i = 0; i < oHandlers.Count; i++)
                    {
                        // Handlers are called only when Lua returned at least three values. They
                        // then receive the second and third values, and null as the last argument.
                        if (null != LRetObjs && LRetObjs.Length > 2)
                        {
                            oHandlers[i](dwRpcID, LRetObjs[1], LRetObjs[2], null);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CLogProcessor.Instance().LOG_WRN("_ProcessLuaRpc Error:{0}", e.ToString());
            }

            m_oRpcTimerMgr.Remove(oRpcTag.GetRpcHandle());
            pRpcTimer.Destructor();
            m_pNetServerProcessor.RpcTimerCacheObjMgr.Release(pRpcTimer);

            // Checked after cleanup, so a reply that Lua did not fully consume still completes the
            // RPC but reports false.
            if (!roRecvStream.eos())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Handles a C# RPC frame in either direction, chosen by the caller flag in the tag. An
        /// incoming call must be registered as server-side, and an incoming reply as client-side,
        /// or the method returns false. Decode failures return false. A reply whose handle is no
        /// longer pending returns true and is ignored.
        /// </summary>
        public bool     _ProcessRpc(IOctetsStream roRecvStream, CRpc pRpc)
        {
            if (null == m_oRpcTag)
            {
                m_oRpcTag = new CRpcTag(false, 0);
            }
            CRpcTag oRpcTag = m_oRpcTag;

            try
            {
                roRecvStream.UnMarshal(oRpcTag);
            }
            catch (Exception)
            {
                return false;
            }

            if (oRpcTag.GetIsCaller())
            {
                if (!m_pNetServerProcessor.GetProtocolInfoMgr().IsRpcServer(pRpc.GetProtocolID()))
                {
                    return false;
                }

                // The argument is decoded into the template's shared object, so every call of this
                // RPC type reuses one argument instance.
                CData pArg = pRpc.GetArg();
                try
                {
                    roRecvStream.UnMarshal(pArg);
                }
                catch (Exception)
                {
                    return false;
                }

                // Handle and link ID are stored on the template so that DelayRpc, if called during
                // OnCallRpc, can later address the reply.
                pRpc.SetRpcHandle(oRpcTag.GetRpcHandle());
                pRpc.SetTcpLinkID(m_pPeerLink.GetTcpLinkID());
                pRpc.ResetDelayRpcFlag();
                // Each call starts from a fresh clone of the empty result, so data written by an
                // earlier call is not seen.
                pRpc.CreateNewRes();

                m_pPeerLink.OnCallRpc(pRpc, pArg, pRpc.GetRes());

                // An immediate reply is skipped when the handler called DelayRpc. The reply frame
                // carries the same handle with the caller flag clear, and uses the peer's session
                // ID and sequence 0.
                if (!pRpc.IsDelayRpc())
                {
                    CRpcData oResRpcData = new CRpcData();
                    oResRpcData.Init(false, oRpcTag.GetRpcHandle(), pRpc.GetRes(), null);
                    if (!Send(m_pPeerLink.SessionID, pRpc.GetProtocolID(), oResRpcData, 0))
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (!m_pNetServerProcessor.GetProtocolInfoMgr().IsRpcClient(pRpc.GetProtocolID()))
                {
                    return false;
                }

                CRpcTimer pRpcTimer = null;
                if (false == m_oRpcTimerMgr.TryGetValue(oRpcTag.GetRpcHandle(), out pRpcTimer))
                {
                    return true;
                }

                // The reply is decoded into the template's shared result object, so it is only
                // valid until the next reply of this type.
                CData pRes = pRpc.GetRes();
                try
                {
                    roRecvStream.UnMarshal(pRes);
                }
                catch (Exception)
                {
                    return false;
                }

                object[] LRetObjs = null;
                Boolean bFlag = false;
                // Same rule as _ProcessProtocol: with trailing Lua bytes, an IsOnlyLuaProcess
                // answer of true means the peer link is not told of the reply.
                if (!roRecvStream.eos())
                {
                    LRetObjs = m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("IsOnlyLuaProcess", pRpc.GetProtocolID());
                    bFlag = false;
                    if (null != LRetObjs && LRetObjs.Length >= 1)
                    {
                        bFlag = (Boolean)LRetObjs[0];
                    }

                    if (!bFlag)
                    {
                        m_pPeerLink.OnReplyRpc(pRpc, pRpcTimer.GetArg(), pRes);
                    }
                }
                else
                {
                    m_pPeerLink.OnReplyRpc(pRpc, pRpcTimer.GetArg(), pRes);
                }

                // When bytes remain and IsRpc answers true, OnReplyExtendRpc reads the extension
                // from the stream. A Lua exception there is logged and processing goes on.
                if (!roRecvStream.eos())
                {
                    LRetObjs = m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("IsRpc", pRpc.GetProtocolID());
                    bFlag = false;
                    if (null != LRetObjs && LRetObjs.Length >= 1)
                    {
                        bFlag = (Boolean)LRetObjs[0];
                    }

                    if (bFlag)
                    {
                        try
                        {
                            LRetObjs = m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("OnReplyExtendRpc", m_pNetServerProcessor.NetworkCallBack, m_pPeerLink.GetTcpLinkID(), pRpc.GetProtocolID(), roRecvStream, pRpcTimer.GetArg(), pRes);
                        }
                        catch (Exception e)
                        {
                            CLogProcessor.Instance().LOG_WRN("_ProcessRpc, call OnReplyExtendRpc Error:{0}", e.ToString());
                        }
                    }
                }

                // Handlers receive the stored request argument, the decoded result, and the second
                // value of whichever Lua call above ran last. With no trailing bytes, they receive
                // null.
                List<RpcHandlerDelegate> oHandlers = m_pNetServerProcessor.ProtocolCfgMgr.GetRpcHandlerDelegate(pRpc.GetProtocolID());
                if (null != oHandlers)
                {
                    for (int i = 0; i < oHandlers.Count; i++)
                    {
                        if (null != LRetObjs && LRetObjs.Length > 1)
                        {
                            oHandlers[i](pRpc.GetProtocolID(), pRpcTimer.GetArg(), pRes, LRetObjs[1]);
                        }
                        else
                        {
                            oHandlers[i](pRpc.GetProtocolID(), pRpcTimer.GetArg(), pRes, null);
                        }
                    }
                }

                // Cleanup runs only after every callback, so the timer's argument is still valid
                // inside them.
                m_oRpcTimerMgr.Remove(oRpcTag.GetRpcHandle());
                pRpcTimer.Destructor();
                m_pNetServerProcessor.RpcTimerCacheObjMgr.Release(pRpcTimer);
            }

            return true;
        }

        public  bool    StreamLink
        {
            get { return m_bStreamLink; }
        }

        public CPeerLink PeerLink
        {
            get { return m_pPeerLink; }
        }

        /// <summary>
        /// Assigning a map takes over its pending timers and points each one at this processor, so
        /// their timeouts report here. CurMaxRpcTimerID should be set together with it, so new
        /// handles do not collide with the ones taken over.
        /// </summary>
        public Dictionary<uint, CRpcTimer> RpcTimerMgr
        {
            get { return m_oRpcTimerMgr; }
            set
            {
                m_oRpcTimerMgr = value;
                foreach (CRpcTimer pRpcTimer in value.Values)
                {
                    pRpcTimer.SetProtocolProcessor(this);
                }
            }
        }

        public uint CurMaxRpcTimerID
        {
            get { return m_dwCurMaxRpcTimerID; }
            set { m_dwCurMaxRpcTimerID = value; }
        }
    }

    /// <summary>
    /// Pooled timer for one pending RPC. It holds what the timeout and reply paths need: the RPC
    /// ID, whether it is Lua-side, a decoded argument or a raw byte copy, and its handle.
    /// </summary>
    public class CRpcTimer : CTimer
    {
        private bool                    m_bLuaRpc;

        private UInt32                  m_dwRpcID;
        private UInt32                  m_dwRpcTimeOut;
        private string                  m_strRpcName;
        private UInt32                  m_dwRpcHandle;
        private IOctetsStream           m_oOctetsStreamArg;

        private CData                  m_pArg;

        private CProtocolProcessor      m_pProtocolProcessor;
        private CTimerMgr               m_pTimerMgr;

        public CRpcTimer()
        {

        }

        /// <summary>
        /// Static scratch stream shared by every CRpcTimer and used only to copy arguments by
        /// marshalling then unmarshalling.
        /// </summary>
        static IOctetsStream os = null;
        /// <summary>
        /// Both call sites run Init, then take the next handle, then call SetRpcHandle, in that
        /// order. The timer is armed here before the handle is known.
        /// </summary>
        public void     Init(bool bLuaRpc,
                                UInt32 dwRpcID, 
                                UInt32 dwRpcTimeOut, 
                                string strRpcName,
                                CData roArg,
                                IOctetsStream roOctetsStreamArg,
                                CProtocolProcessor pProtocolProcessor,
                                CTimerMgr pTimerMgr)
        {
            m_bLuaRpc   = bLuaRpc;
            m_dwRpcID   = dwRpcID;
            m_dwRpcTimeOut  = dwRpcTimeOut;
            m_strRpcName    = strRpcName;

            m_pArg          = null;
            if (!m_bLuaRpc)
            {
                // C# RPCs take a pooled argument object from the server processor. Destructor
                // gives it back through ReleaseRpcArg.
                m_pArg = pProtocolProcessor.GetNetServerProcessor().GetRpcArg(m_dwRpcID);
                if (null == os)
                {
                    os = pProtocolProcessor.m_pNetServerProcessor.CreateOctetsStream();
                }
                // Cleared before each copy so bytes left from the previous marshal cannot shift
                // the decode. The timer then keeps its own decoded copy rather than a reference to
                // roArg.
                os.Clear();
                os.Marshal(roArg);
                os.UnMarshal(m_pArg);
            }
            else
            {
                // Lua RPCs keep their own byte buffer. It is created once and reused when the
                // timer comes back out of the cache, and m_pArg stays null for them.
                if(null == m_oOctetsStreamArg)
                {
                    m_oOctetsStreamArg              = pProtocolProcessor.m_pNetServerProcessor.CreateOctetsStream();
                }
                m_oOctetsStreamArg.Clear();
                m_oOctetsStreamArg.PushBack(roOctetsStreamArg.Data(), roOctetsStreamArg.Size());
            }

            m_pProtocolProcessor    = pProtocolProcessor;

            pTimerMgr.SetTimer(this, strRpcName, m_dwRpcTimeOut, 1, 0);

            // Reset so a handle from an earlier use of this pooled timer is not kept. SetRpcHandle
            // supplies the real one afterwards.
            m_dwRpcHandle   = 0;

            m_pTimerMgr     = pTimerMgr;
        }

        /// <summary>
        /// Must run before the timer goes back to the cache. It returns the pooled argument, clears
        /// the processor, and stops the timer so OnTimer cannot fire after release.
        /// </summary>
        public void     Destructor()
        {
            m_pProtocolProcessor.GetNetServerProcessor().ReleaseRpcArg(m_dwRpcID, m_pArg);

            m_pProtocolProcessor    = null;
            m_pTimerMgr.KillTimer(this);
        }

        public void     SetRpcHandle(uint dwRpcHandle)
        {
            m_dwRpcHandle   = dwRpcHandle;
        }

        public void     SetProtocolProcessor(CProtocolProcessor pProtocolProcessor)
        {
            m_pProtocolProcessor    = pProtocolProcessor;
        }

        public uint     GetRpcHandle()
        {
            return m_dwRpcHandle;
        }

        /// <summary>
        /// Passes everything stored at Init, plus the handle, to the owning processor, which also
        /// removes this timer from its map.
        /// </summary>
        public override void  OnTimer()
        {
            m_pProtocolProcessor.OnRpcTimeOut(m_bLuaRpc, m_dwRpcHandle, m_dwRpcID, m_pArg, m_oOctetsStreamArg);
        }

        public CData     GetArg()
        {
            return m_pArg;
        }

        public IOctetsStream OctetsStreamArg
        {
            get { return m_oOctetsStreamArg; }
        }
    }

    /// <summary>
    /// Base for RPC templates. _ProcessRpc writes the handle, link ID, delay flag and result into
    /// the instance that GetRpcTemplate returns for an ID, so that state describes the call being
    /// handled at the moment.
    /// </summary>
    public abstract class CRpc
    {
        protected uint                      m_dwProtocolID;
        protected CData                    m_pArg;
        protected CData                    m_pRes;
        protected CData                    m_pNullRes;      //临时无数据回复

        protected UInt32                    m_dwRpcHandle;
        protected UInt32                    m_dwTcpLinkID;
        protected bool                      m_bDelay;
        protected INetServerProcessor       m_pNetServerProcessor;

        /// <summary>
        /// m_dwRpcHandle is not set here, so it stays 0 until SetRpcHandle.
        /// </summary>
        public CRpc(UInt32 dwProtocolID, CData pArg, CData pRes)
        {
            m_dwProtocolID  = dwProtocolID;
            m_pArg          = pArg;
            m_pRes          = pRes;
            m_bDelay        = false;
            m_pNetServerProcessor   = null;
            m_dwTcpLinkID   = 0;
            m_bDelay        = false;
            m_pNullRes      = null;
        }

        public virtual bool IsCanCache()
        {
            return false;
        }

        public virtual bool IsWaitReply()
        {
            return false;
        }

        public CData GetArg()
        {
            return m_pArg;
        }

        public CData GetRes()
        {
            return m_pRes;
        }

        /// <summary>
        /// Replaces the current result with a clone of the empty prototype. If GetNullRes returns
        /// null, the Clone call throws.
        /// </summary>
        public CData     CreateNewRes()
        {
            return m_pRes = GetNullRes().Clone();
        }

        /// <summary>
        /// Builds the empty prototype once, from the first result object, with CreateData. Returns
        /// null if the template was built without a result.
        /// </summary>
        public CData     GetNullRes()
        {
            if(null == m_pNullRes)
            {
                if(null == m_pRes)
                {
                    return null;
                }
                m_pNullRes  = m_pRes.CreateData();
            }
            return m_pNullRes;
        }

        public abstract string GetName();

        public abstract CRpc Create();

        public uint GetProtocolID()
        {
            return m_dwProtocolID;
        }

        /// <summary>
        /// Marks the call as delayed, so _ProcessRpc does not send an immediate reply. The ID,
        /// link, handle and timeout are passed to the server processor, and its return value is
        /// returned here. SetNetServerProcessor must have been called first.
        /// </summary>
        public uint DelayRpc()
        {
            m_bDelay    = true;
            return m_pNetServerProcessor.DelayRpc(m_dwProtocolID, m_dwTcpLinkID, m_dwRpcHandle, this.GetTimeOut());
        }

        /// <summary>
        /// Called before every OnCallRpc, so a delay requested for an earlier call does not carry
        /// over.
        /// </summary>
        public void ResetDelayRpcFlag()
        {
            m_bDelay    = false;
        }

        public bool IsDelayRpc()
        {
            return m_bDelay;
        }

        public void SetRpcHandle(uint dwRpcHandle)
        {
            m_dwRpcHandle   = dwRpcHandle;
        }

        public void SetTcpLinkID(uint dwTcpLinkID)
        {
            m_dwTcpLinkID   = dwTcpLinkID;
        }

        public void SetNetServerProcessor(INetServerProcessor pNetServerProcessor)
        {
            m_pNetServerProcessor   = pNetServerProcessor;
        }

        public INetServerProcessor GetNetServerProcessor()
        {
            return m_pNetServerProcessor;
        }

        public abstract void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg);
        public abstract void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes);
        public abstract void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes);

        public abstract uint GetTimeOut();
    }

    /// <summary>
    /// The whole tag travels as one 32-bit value. The low 31 bits hold the RPC handle and the top
    /// bit marks the frame as a call rather than a reply.
    /// </summary>
    class CRpcTag : CData
    {
        public bool                 m_bIsCaller;
        public UInt32               m_dwRpcHandle;
        public CRpcTag(bool bIsCaller = false, UInt32 dwRpcHandle = 0)
        {
            m_bIsCaller   = bIsCaller;
            m_dwRpcHandle = dwRpcHandle;
        }

        public override void Clear()
        {
            m_bIsCaller   = false;
            m_dwRpcHandle = 0;
        }

        public override CData CreateData()
        {
            CRpcTag pData = new CRpcTag();
            return pData;
        }

        public override CData Clone()
        {
            CRpcTag pData   = new CRpcTag(m_bIsCaller, m_dwRpcHandle);
            return pData;
        }

        public bool GetIsCaller()
        {
            return m_bIsCaller;
        }

        public UInt32 GetRpcHandle()
        {
            return m_dwRpcHandle;
        }

        public override IOctetsStream Marshal(IOctetsStream os)
        {
            // Example: a caller tag for handle 5 is written as 0x80000005, and a reply tag for
            // handle 5 as 5.
            if(m_bIsCaller)
            {
                os.Marshal(m_dwRpcHandle | 0x80000000);
            }
            else
            {
                os.Marshal(m_dwRpcHandle);
            }
            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            // Example: reading 0x80000005 sets the caller flag and leaves handle 5 after the mask
            // below.
            os.UnMarshal(ref m_dwRpcHandle);
            if((m_dwRpcHandle & 0x80000000) != 0)
            {
                m_bIsCaller = true;
            }

            m_dwRpcHandle   = (m_dwRpcHandle & 0x7FFFFFFF);

            return os;
        }
    };

    /// <summary>
    /// RPC frame. Marshal writes the tag, then the data object if set, then the raw stream bytes if
    /// set. CallLuaRpc uses the raw-bytes form and CallRpc the data-object form.
    /// </summary>
    class CRpcData : CData
    {
        public CRpcTag              m_oRpcTag;
        public CData                m_pData;

        IOctetsStream               m_oOctetsStream;
        public CRpcData()
        {
            m_oRpcTag           = new CRpcTag();
            m_pData             = null;
            m_oOctetsStream     = null;
        }

        public override void Clear()
        {
            m_oRpcTag.Clear();
            m_pData             = null;
            m_oOctetsStream     = null;
        }

        public void Init(bool bIsCaller, UInt32 dwRpcHandle, CData pData, IOctetsStream roOctetsStream)
        {
            m_oRpcTag.m_bIsCaller   = bIsCaller;
            m_oRpcTag.m_dwRpcHandle = dwRpcHandle;
            m_pData                 = pData;
            m_oOctetsStream         = roOctetsStream;
        }

        public override CData CreateData()
        {
            CRpcData pData          = new CRpcData();
            pData.Init(false, 0, null, null);

            return pData;
        }

        /// <summary>
        /// Deep copy: the tag and data are cloned, and the stream is recreated and refilled with
        /// the same bytes.
        /// </summary>
        public override CData Clone()
        {
            CRpcData pData          = new CRpcData();
            pData.Init(false, 0, null, null);

            if (null != m_oRpcTag)
            {
                pData.m_oRpcTag     = (CRpcTag)m_oRpcTag.Clone();
            }

            if (null != m_pData)
            {
                pData.m_pData       = m_pData.Clone();
            }

            if (null != m_oOctetsStream)
            {
                pData.m_oOctetsStream = m_oOctetsStream.Create();
                pData.m_oOctetsStream.PushBack(m_oOctetsStream.Data(), m_oOctetsStream.Size());
            }
            return pData;
        }

        public override IOctetsStream Marshal(IOctetsStream os)
        {
            os.Marshal(m_oRpcTag);				

            if(m_pData != null)
            {
                os.Marshal(m_pData);				
            }

            if (m_oOctetsStream != null)
            {
                os.PushBack(m_oOctetsStream.Data(), m_oOctetsStream.Size());
            }

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            // Only the tag and a data object assigned beforehand are read. Raw stream bytes are
            // never read back here, and a null m_pData means just the tag is consumed.
            os.UnMarshal(m_oRpcTag);				

            if(m_pData != null)
            {
                os.UnMarshal(m_pData);				
            }

            return os;
        }
    };


    /// <summary>
    /// 下面是自己加的Protocol
    /// </summary>
    public class CPtcKeepLive : CProtocol
    {
        /// <summary>
        /// The base is built with 0 and the protocol ID is then set to the keep-alive value. Like
        /// the other session messages here, it has no payload and an empty Process.
        /// </summary>
        public CPtcKeepLive()
            : base(0)
        {
            m_dwProtocolID      = (uint)PROTOCOL.PTC_KEEPLIVE;
        }

        public override void Clear()
        {
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
        }

        public override CData Clone()
        {
            CPtcKeepLive pData  = new CPtcKeepLive();
            return pData;
        }

        public override CData CreateData()
        {
            CPtcKeepLive pData  = new CPtcKeepLive();
            return pData;
        }

        public override IOctetsStream Marshal(IOctetsStream os)
        {
            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            return os;
        }
    }

    public class CPtcKeepLiveAck : CProtocol
    {
        /// <summary>
        /// Same pattern as CPtcKeepLive, with the keep-alive acknowledgement ID and no payload.
        /// </summary>
        public CPtcKeepLiveAck()
            : base(0)
        {
            m_dwProtocolID      = (uint)PROTOCOL.PTC_KEEPLIVEACK;
        }

        public override void Clear()
        {
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
        }

        public override CData Clone()
        {
            CPtcKeepLiveAck pData  = new CPtcKeepLiveAck();
            return pData;
        }

        public override CData CreateData()
        {
            CPtcKeepLiveAck pData  = new CPtcKeepLiveAck();
            return pData;
        }

        public override IOctetsStream Marshal(IOctetsStream os)
        {
            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            return os;
        }
    }

    public class CPtcSendSessionID : CProtocol
    {
        private UInt64          m_qwSessionID = 0;
        private UInt32          m_dwPtcSeq = 0;  //标记server发送时的Protocol顺序

        /// <summary>
        /// Wire layout is a 64-bit session ID followed by a 32-bit sequence, and UnMarshal reads
        /// them in the same order.
        /// </summary>
        public CPtcSendSessionID(UInt64 qwSessionID = 0, UInt32 dwPtcSeq = 0)
            : base(0)
        {
            m_qwSessionID   = qwSessionID;
            m_dwPtcSeq = dwPtcSeq;
            m_dwProtocolID  = (uint)PROTOCOL.PTC_SENDSESSIONID;
        }

        public override void Clear()
        {
            m_qwSessionID   = 0;
            m_dwPtcSeq = 0;
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
        }

        public override CData Clone()
        {
            CPtcSendSessionID pData  = new CPtcSendSessionID(m_qwSessionID, m_dwPtcSeq);
            return pData;
        }

        public override CData CreateData()
        {
            CPtcSendSessionID pData = new CPtcSendSessionID(0, 0);
            return pData;
        }

        public override IOctetsStream Marshal(IOctetsStream os)
        {
            os.Marshal(m_qwSessionID);
            os.Marshal(m_dwPtcSeq);

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            os.UnMarshal(ref m_qwSessionID);
            os.UnMarshal(ref m_dwPtcSeq);

            return os;
        }
    }

    public class CPtcReconnectSessionSuccess : CProtocol
    {
        public UInt64          m_qwSessionID;
        public UInt32          m_dwPtcSeq;

        /// <summary>
        /// Same 64-bit session ID plus 32-bit sequence layout as CPtcSendSessionID, with public
        /// fields so callers can read them after decoding.
        /// </summary>
        public CPtcReconnectSessionSuccess(UInt64 qwSessionID = 0, UInt32 dwPtcSeq = 0)
            : base(0)
        {
            m_qwSessionID   = qwSessionID;
            m_dwPtcSeq = dwPtcSeq;
            m_dwProtocolID  = (uint)PROTOCOL.PTC_RECONNECTSESSIONSUCCESS;
        }

        public override void Clear()
        {
            m_qwSessionID   = 0;
            m_dwPtcSeq = 0;
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
        }

        public override CData Clone()
        {
            CPtcReconnectSessionSuccess pData  = new CPtcReconnectSessionSuccess(m_qwSessionID, m_dwPtcSeq);
            return pData;
        }

        public override CData CreateData()
        {
            CPtcReconnectSessionSuccess pData = new CPtcReconnectSessionSuccess(0, 0);
            return pData;
        }

        public override IOctetsStream Marshal(IOctetsStream os)
        {
            os.Marshal(m_qwSessionID);
            os.Marshal(m_dwPtcSeq);

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            os.UnMarshal(ref m_qwSessionID);
            os.UnMarshal(ref m_dwPtcSeq);

            return os;
        }
    }

    


    /// <summary>
    /// Carries only a 64-bit session ID on the wire.
    /// </summary>
    public class CPtcNewSessionSuccess : CProtocol
    {
        public UInt64          m_qwSessionID;

        public CPtcNewSessionSuccess(UInt64 qwSessionID = 0)
            : base(0)
        {
            m_qwSessionID   = qwSessionID;
            m_dwProtocolID  = (uint)PROTOCOL.PTC_NEWSESSIONSUCCESS;
        }

        public override void Clear()
        {
            m_qwSessionID   = 0;
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
        }

        public override CData Clone()
        {
            CPtcNewSessionSuccess pData = new CPtcNewSessionSuccess(m_qwSessionID);
            return pData;
        }

        public override CData CreateData()
        {
            CPtcNewSessionSuccess pData = new CPtcNewSessionSuccess(0);
            return pData;
        }

        public override IOctetsStream Marshal(IOctetsStream os)
        {
            os.Marshal(m_qwSessionID);
            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            os.UnMarshal(ref m_qwSessionID);
            return os;
        }
    }

    public class CPtcCloseSession : CProtocol
    {
        /// <summary>
        /// No payload: the protocol ID alone is the message.
        /// </summary>
        public CPtcCloseSession()
            : base(0)
        {
            m_dwProtocolID      = (uint)PROTOCOL.PTC_CLOSESESSION;
        }

        public override void Clear()
        {
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
        }

        public override CData Clone()
        {
            CPtcCloseSession pData = new CPtcCloseSession();
            return pData;
        }

        public override CData CreateData()
        {
            CPtcCloseSession pData = new CPtcCloseSession();
            return pData;
        }

        public override IOctetsStream Marshal(IOctetsStream os)
        {
            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            return os;
        }
    }

    public class CPtcSessionClosedNotify : CProtocol
    {
        /// <summary>
        /// No payload. The protocol ID alone carries the notice.
        /// </summary>
        public CPtcSessionClosedNotify()
            : base(0)
        {
            m_dwProtocolID      = (uint)PROTOCOL.PTC_SESSIONCLOSEDNOTIFY;
        }

        public override void Clear()
        {
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
        }

        public override CData Clone()
        {
            CPtcSessionClosedNotify pData = new CPtcSessionClosedNotify();
            return pData;
        }

        public override CData CreateData()
        {
            CPtcSessionClosedNotify pData = new CPtcSessionClosedNotify();
            return pData;
        }

        public override IOctetsStream Marshal(IOctetsStream os)
        {
            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            return os;
        }
    }
}
