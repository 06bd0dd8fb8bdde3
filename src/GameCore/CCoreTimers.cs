/*
 * Timer and holder types that route timer firings back into a CCore and wrap a single CCore
 * instance. Each CTimer subclass forwards OnTimer to one CCore handler. The core reference, plus
 * any link or zone, is set by the constructor or by CCore before arming. CSingletonCore owns one
 * core: it starts the CSecTime clock before building it and passes through its startup coroutine,
 * per-frame processing and teardown. CWaitProtocol is the entry type of CCore's resend queue.
 */
using System.Collections;
using System.Collections.Generic;

namespace GameCore
{
    internal class CAckSendDataTimer : OBBENOR.CTimer
    {
        public CCore m_pCore;

        public override void OnTimer()
        {
            m_pCore.OnAckSendDataTimer();
        }
    }

    /// <summary>
    /// Carries the link ID that CloseSession saved, so OnSessionClose runs for that link with
    /// session ID 0.
    /// </summary>
    internal class CCloseSessionTimer : OBBENOR.CTimer
    {
        public uint m_dwTcpLinkID;
        public CCore m_pCore;

        public override void OnTimer()
        {
            m_pCore.OnSessionClose(m_dwTcpLinkID, 0);
        }
    }

    internal class CAddressFilterTimer : OBBENOR.CTimer
    {
        public CCore m_pCore;

        public override void OnTimer()
        {
            m_pCore.OnAddressFilterTimer();
        }
    }

    public class CCorePtcWaitReplyTimer : OBBENOR.CTimer
    {
        CCore m_pCore;

        public CCorePtcWaitReplyTimer(CCore pCore)
        {
            m_pCore = pCore;
        }

        public override void OnTimer()
        {
            m_pCore.OnWaitReplyTimer();
        }
    }

    public class CCoreLongPtcWaitReplyTimer : OBBENOR.CTimer
    {
        private CCore m_pCore;

        public CCoreLongPtcWaitReplyTimer(CCore pCore)
        {
            m_pCore = pCore;
        }

        public override void OnTimer()
        {
            m_pCore.OnLongWaitReplyTimer();
        }
    }

    public class CSingletonCore
    {
        private static readonly CSingletonCore m_Instance = new CSingletonCore();
        private CCore m_pCore = null;

        public CSingletonCore()
        {
        }

        public static CSingletonCore Instance()
        {
            return m_Instance;
        }

        /// <summary>
        /// Runs CCore.Init as a nested coroutine, re-yielding each of its steps, always with
        /// bSmallClient false. The core is assigned before the first step, so Core is non-null even
        /// if startup ends early.
        /// </summary>
        public IEnumerator Init(CTableMgr oTableMgr, string strResourceDirPath, ICoreCallBack oClientCallBack,
                                uint dwGameTickCount, bool bIsTabFile = true, bool bIsBuildMode = false)
        {
            // 初始化时间管理
            OBBENOR.CSecTime.Init();

            m_pCore = new CCore();
            IEnumerator it = m_pCore.Init(oTableMgr, strResourceDirPath, oClientCallBack, dwGameTickCount, false, bIsTabFile,
                                          bIsBuildMode);
            while (it.MoveNext())
                yield return it.Current;
        }


        public void UnInit()
        {
            if (m_pCore != null)
            {
                m_pCore.UnInit();
                m_pCore = null;
            }
        }


        /// <summary>
        /// Does nothing before Init creates the core or after UnInit clears it.
        /// </summary>
        public void ProcessMsg(uint dwGameTickCount, bool bOnlyNetMessage)
        {
            if (m_pCore != null)
            {
                m_pCore.ProcessMsg(dwGameTickCount, bOnlyNetMessage);
            }
        }


        public CCore Core
        {
            get { return m_pCore; }
            set
            {
                m_pCore = value;
            }
        }

        public bool IsSimulator { get; set; }
    }

    /// <summary>
    /// Zone to retry, set by _SessionConnectServer before arming.
    /// </summary>
    internal class CConnectTimer : OBBENOR.CTimer
    {
        public ushort m_wZoneID;
        public CCore m_pCore;

        public override void OnTimer()
        {
            m_pCore.OnConnectTimer(m_wZoneID);
        }
    }

    /// <summary>
    /// Queue entry. A non-null m_pData means an object send; a null one means m_oOctetsStream holds
    /// the bytes. m_bPtc chooses a protocol resend or an RPC resend.
    /// </summary>
    internal class CWaitProtocol
    {
        public uint m_dwPtcSeq; //这个协议的序列号
        public uint m_dwProtocolID; //这个协议的ID
        public OBBENOR.CData m_pData; //这个协议的数据区    
        public bool m_bPtc; //是不是Ptc，否则是Rpc协议
        public uint m_dwRpcTimeOut; //超时时间，Rpc协议才有超时
        public string m_strRpcName;
        public COctetsStream m_oOctetsStream;
    }

    internal class CReqAccountBriefInfoListTimer : OBBENOR.CTimer
    {
        public CCore m_pCore;

        public override void OnTimer()
        {
            m_pCore.OnReqAccountBriefInfoListTimerout();
        }
    }


    internal class CCrossProcessingTimer : OBBENOR.CTimer
    {
        public CCore m_pCore;

        public override void OnTimer()
        {
            m_pCore.OnCrossProcessingTimeout();
        }
    }
}
