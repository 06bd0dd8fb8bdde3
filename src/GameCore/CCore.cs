/*
 * Runs the client-side game core. It opens server connections and retries them, numbers and
 * buffers outgoing protocols and RPCs so they can be resent, and filters incoming sequence
 * numbers. It also handles login, cross-server moves and scene changes, and builds the game
 * managers during a staged startup. Init must run first: it is a coroutine that creates the timer
 * manager and network processor and, outside small-client mode, every other manager. ProcessMsg is
 * then called each frame to pump network messages, timers and process updates. Every non-system
 * send is queued in m_oVecWaitProtocol with a rising sequence number. Acknowledgments trim that
 * queue, and a new connection resends what is left. Timer classes and the network layer call back
 * into the handlers here, and results reach the client through m_oClientCallBack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.IO;
using core;
using core.buff;
using core.skill;
using core.common.skill;
using core.process;
using core.message;
using core.chat;
using core.friend;
using core.guild;
using OBBENOR;

namespace GameCore
{
	public partial class CCore : IAiCallBack
		, INetworkCallBack
	{
		/// <summary>
		/// Puts the core in the not-connected state. Zone UInt16.MaxValue is the sentinel that the
		/// send methods reject. No protocol has been received yet. The first outgoing sequence
		/// number is 1 because 0 marks an unsequenced system send.
		/// </summary>
		public CCore()
		{
			m_oUnitFactory = new CUnitFactory(this);
			m_oClientCallBack = null;
			m_oAccount = null;
			m_wZoneID = UInt16.MaxValue;

			m_dwHasRecvMaxProtocolSeq = 0;
			m_dwNextSendProtocolSeq = 1;

			// _Connect reads this static key. A non-empty key is passed to SessionConnect as its
			// UTF-8 bytes in a COctets with the sixth flag true. An empty key connects with false
			// and no key.
			sm_strEncryptKey = "ENCRYPT_KEY_PLACEHOLDER";
		}

		/// <summary>
		/// CAddressFilterTimer fires this once after m_dwAddressFilterTimerInterval (30000 ms by
		/// default). It drops every recorded address, so the next RandSelectConnectAddress call
		/// gets an empty filter. It also nulls the timer so the next _Connect arms a fresh one.
		/// </summary>
		public void OnAddressFilterTimer()
		{
			m_oMapAddressFilter.Clear();
			m_oAddressFilterTimer = null;
		}

		public void OnRecvStream(uint dwTcpLinkID, byte[] strStream)
		{
		}

		public int GetTickCount()
		{
			return Environment.TickCount;
		}

		/// <summary>
		/// A received protocol cancels both wait-reply timers that the last send armed. So
		/// OnWaitReplyTimer and OnLongWaitReplyTimer fire only when nothing arrives within their
		/// intervals.
		/// </summary>
		public void OnRecvPtc()
		{
			TimerMgr.KillTimer(m_pPtcWaitReplyTimer);
			TimerMgr.KillTimer(m_pLongPtcWaitReplyTimer);
			m_oClientCallBack.OnRecvPtc();
		}

		/// <summary>
		/// The short timeout uses the interval that GetPtcWaitReplyTime gave at send time, and it
		/// only notifies the client.
		/// </summary>
		public void OnWaitReplyTimer()
		{
			m_oClientCallBack.OnWaitReplyTimeout();
		}

		/// <summary>
		/// The long timeout (m_dwLongPtcWaitReplyTimerInterval, 8000 ms by default) first calls the
		/// Lua function of the same name, then the client callback.
		/// </summary>
		public void OnLongWaitReplyTimer()
		{
			CallLuaFunction("OnLongWaitReplyTimer");
			m_oClientCallBack.OnLongWaitReplyTimeout();
		}

		/// <summary>
		/// Accepts a sequenced protocol only if it is exactly the next one. Example with
		/// m_dwHasRecvMaxProtocolSeq = 5: sequence 6 is accepted and becomes the new maximum; 8 is
		/// refused as a gap; 4 is refused with bHasRecv = true as already received. A protocol on
		/// another link is refused with bHasRecv false. Sequence 0 on the current link is accepted
		/// without moving the maximum.
		/// </summary>
		public bool CanRecvPtc(uint dwTcpLinkID, uint dwPtcSeq, out bool bHasRecv)
		{
			bHasRecv = false;
			if (m_dwTcpLinkID != dwTcpLinkID)
			{
				return false;
			}

			if (dwPtcSeq == 0)
				return true;

			if (m_dwHasRecvMaxProtocolSeq + 1 < dwPtcSeq)
			{
				CLogProcessor.Instance().LOG_WRN("m_dwHasRecvMaxProtocolSeq = {0} != dwPtcSeq = {1}", m_dwHasRecvMaxProtocolSeq, dwPtcSeq);
				return false;
			}
			else if (m_dwHasRecvMaxProtocolSeq + 1 > dwPtcSeq)
			{
				bHasRecv = true;
				CLogProcessor.Instance().LOG_WRN("m_dwHasRecvMaxProtocolSeq = {0} != dwPtcSeq = {1}", m_dwHasRecvMaxProtocolSeq, dwPtcSeq);
				return false;
			}

			// The received maximum moves only here. So GetPtcRecvSeq and the reply to a sequence
			// request report the last in-order protocol.
			m_dwHasRecvMaxProtocolSeq = dwPtcSeq;
			return true;
		}

		/// <summary>
		/// Runs from the periodic timer and straight after sends. It asks the server for its
		/// received sequence only when at least m_dwOnTimerSendReqPtcRecvCount (150) entries are
		/// waiting. With 149 pending it does nothing; with 150 it sends template 9 straight through
		/// the processor with sequence 0, so the request is never queued.
		/// </summary>
		public void OnAckSendDataTimer()
		{
			if (m_oVecWaitProtocol.Count < m_dwOnTimerSendReqPtcRecvCount)
			{
				return;
			}
			CPtcReqRecvSeq oPtcReqRecvSeq = (CPtcReqRecvSeq)GetSendProtocolTemplate(9);
			m_pNetServerProcessor.Send(m_dwTcpLinkID, oPtcReqRecvSeq, 0);
		}

		/// <summary>
		/// Answers the server's sequence request with template 10, which carries the last in-order
		/// sequence that CanRecvPtc accepted. The reply goes out on the current link whatever
		/// dwTcpLinkID is.
		/// </summary>
		public void OnProcessPtcReqRecvSeq(uint dwTcpLinkID)
		{
			CPtcAckRecvSeq oPtcAckRecvSeq = (CPtcAckRecvSeq)GetSendProtocolTemplate(10);
			oPtcAckRecvSeq.m_dwPtcSeq = m_dwHasRecvMaxProtocolSeq;
			m_pNetServerProcessor.Send(m_dwTcpLinkID, oPtcAckRecvSeq, 0);
		}

		/// <summary>
		/// Drops every waiting entry up to and including the acknowledged sequence. It stops at the
		/// first larger sequence, which relies on the send methods appending in ascending order.
		/// Example: queue 3,4,5,6 with dwPtcSeq 4 leaves 5,6. An acknowledgment of 0 removes
		/// nothing, since numbering starts at 1.
		/// </summary>
		public void OnProcessPtcAckRecvSeq(uint dwTcpLinkID, uint dwPtcSeq)
		{
			while (m_oVecWaitProtocol.Count > 0)
			{
				if (m_oVecWaitProtocol.First.Value.m_dwPtcSeq > dwPtcSeq)
				{
					break;
				}
				m_oVecWaitProtocol.RemoveFirst();
			}
		}

		public void Test()
		{
			System.Console.WriteLine("I am Core");
		}

		public bool IsDebug() { return m_bIsDebug; }

		/// <summary>
		/// Each firing of the connect timer retries _Connect for the zone that
		/// _SessionConnectServer stored in the timer.
		/// </summary>
		public void OnConnectTimer(ushort wZoneID)
		{
			_Connect(wZoneID);
		}

		/// <summary>
		/// When the account-list request times out, this drops the link and stops connect retries
		/// before telling the client.
		/// </summary>
		public void OnReqAccountBriefInfoListTimerout()
		{
			_ClearNetState();
			m_pTimerMgr.KillTimer(m_pConnectTimer);
			m_oClientCallBack.OnReqAccountBriefInfoListTimerout();
		}

		/// <summary>
		/// True when the connected zone differs from the account's source zone. It needs m_oAccount
		/// to be set, because it reads it directly.
		/// </summary>
		public bool IsCross()
		{
			return m_wZoneID != m_oAccount.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wSrcZoneID;
		}

		/// <summary>
		/// Fires when a cross-server move or return has not been cancelled within
		/// m_dwCrossProcessingTimerInterval (10000 ms); OnEnterScene is one place that cancels it.
		/// A stalled move tries to go back to the local server and closes the session only if that
		/// cannot start. A stalled return closes the session at once.
		/// </summary>
		public void OnCrossProcessingTimeout()
		{
			if (!m_bReturnLocalServerProcessing)
			{
				if (!ReturnLocalServer())
				{
					m_oClientCallBack.OnSessionClose(0, 0);
				}
			}
			else
			{
				m_oClientCallBack.OnSessionClose(0, 0);
			}
		}

		/// <summary>
		/// Picks an address for the zone and opens a link to it. It returns true without
		/// reconnecting when a link to that zone already exists. A new link first closes the old
		/// one and resets all sequence state, because numbering starts over for each link. The
		/// failures before the connect attempt kill the retry timer and tell the client the session
		/// closed; a failed attempt tells the client only when no retry is pending. Neither reports
		/// while a cross-server move is timing out, because that timeout handles the failure.
		/// </summary>
		private bool _Connect(ushort wZoneID)
		{
			CLogProcessor.Instance().LOG_INF("CCore::_Connect, zoneID:{0}", wZoneID);

			string strIP = String.Empty;
			ushort wPort = 0;

			// m_oMapAddressFilter carries the addresses tried within the current filter interval
			// into the selection.
			if (!m_oServerCfgMgr.RandSelectConnectAddress(wZoneID, out strIP, out wPort, m_oMapAddressFilter))
			{
				m_pTimerMgr.KillTimer(m_pConnectTimer);
				CLogProcessor.Instance().LOG_INF("CCore::_Connect Fail!, zoneID:{0}", wZoneID);
				if (m_pCrossProcessingTimer == null)
				{
					m_oClientCallBack.OnSessionClose(0, 0);
				}

				return false;
			}
			CLogProcessor.Instance().LOG_INF("CCore::Connect, ip:{0} Port:{1}", strIP, wPort);

			if (m_pNetServerProcessor == null)
			{
				m_pTimerMgr.KillTimer(m_pConnectTimer);
				CLogProcessor.Instance().LOG_WRN("CCore::Connect, null == m_pNetServerProcessor");
				if (m_pCrossProcessingTimer == null)
				{
					m_oClientCallBack.OnSessionClose(0, 0);
				}

				return false;
			}

			// Same zone and a live link: the link is kept, and the wait queue and sequence
			// counters stay as they are.
			if (m_dwTcpLinkID != 0 && m_wZoneID == wZoneID)
			{
				CLogProcessor.Instance().LOG_WRN("CCore::Connect, has Connect! ZoneID:{0}, 0 != m_dwTcpLinkID", wZoneID);
				return true;
			}

			// The old link is closed before the reset. Entries queued under the old numbering are
			// discarded, not resent.
			_ClearNetState();
			m_oVecWaitProtocol.Clear();
			m_dwHasRecvMaxProtocolSeq = 0;
			m_dwNextSendProtocolSeq = 1;

			// IPAddress.Parse throws on text that is not an address. IPAddress.Address gives the
			// IPv4 value as a long, which is cast to uint for SessionConnect and for m_dwIP.
			IPAddress OIPAddress = IPAddress.Parse(strIP);
			if (sm_strEncryptKey.Length > 0)
			{
				COctets oKeyOctets = new COctets();
				byte[] abyEncryptKey = System.Text.Encoding.UTF8.GetBytes(sm_strEncryptKey);
				oKeyOctets.PushBack(abyEncryptKey);
				m_dwTcpLinkID = m_pNetServerProcessor.SessionConnect(0, (uint)OIPAddress.Address, wPort, m_dwTimeOutSecond, true, true, oKeyOctets);
			}
			else
			{
				m_dwTcpLinkID = m_pNetServerProcessor.SessionConnect(0, (uint)OIPAddress.Address, wPort, m_dwTimeOutSecond, true, false, null);
			}

			// Stored even when the attempt fails, so OnSessionReConnect compares against the most
			// recent address.
			m_dwIP = (uint)OIPAddress.Address;
			m_wPort = wPort;

			// Every attempt records IP to port, whether or not it succeeds. The entry is removed
			// when that link connects, so only addresses tried without a connect stay in the
			// filter until the filter timer clears it.
			m_oMapAddressFilter[strIP] = wPort;

			// One-shot timer armed only when none is pending. So the filter is cleared 30000 ms
			// after the first recorded attempt, not after the latest one.
			if (m_oAddressFilterTimer == null)
			{
				m_oAddressFilterTimer = new CAddressFilterTimer();
				m_oAddressFilterTimer.m_pCore = this;
				TimerMgr.SetTimer(m_oAddressFilterTimer, "m_oAddressFilterTimer", m_dwAddressFilterTimerInterval, 1, 0);
			}

			// A link ID of 0 means SessionConnect failed. The zone is adopted only on success, so
			// a failed attempt leaves m_wZoneID at UInt16.MaxValue from _ClearNetState.
			if (m_dwTcpLinkID > 0)
			{
				m_wZoneID = wZoneID;
				// _OnConnectIpAddressInfo uses this record to clear the filter entry once this
				// link connects.
				m_oMapAddressInfo[m_dwTcpLinkID] = new CAddressInfo(strIP, wPort);

				CLogProcessor.Instance().LOG_INF("CCore::Connect, Successful!");
				return true;
			}

			// While the connect timer still has a retry pending, the failure stays silent and the
			// next firing tries again.
			if (!m_pTimerMgr.HasWait(m_pConnectTimer) && m_pCrossProcessingTimer == null)
			{
				m_oClientCallBack.OnSessionClose(0, 0);
			}
			CLogProcessor.Instance().LOG_WRN("CCore::Connect, Fail!");
			return false;
		}

		/// <summary>
		/// Seconds until a server timestamp, clamped to 0. With dwServerTime 1000 and now 940 it
		/// returns 60. Any time at or before now returns 0, which also keeps the unsigned
		/// subtraction from wrapping.
		/// </summary>
		public uint GetRemainTimeByServerTime(uint dwServerTime)
		{
			CSecTime nowTime = CSecTime.GetCurTime();
			if (dwServerTime <= nowTime.GetTimeSec()) return 0;

			uint dwSecondDiff = dwServerTime - nowTime.GetTimeSec();
			return dwSecondDiff;
		}

		/// <summary>
		/// Reads the CSecTime clock, to which OnLoginAccount passes the server's login time through
		/// CSecTime.Init.
		/// </summary>
		public uint GetRoughCurrentServerTime()
		{
			CSecTime oTime = CSecTime.GetCurTime();
			return oTime.GetTimeSec();
		}

		/// <summary>
		/// Seconds until the next occurrence of a daily time. At 23:00 with a target of 06:00:00,
		/// the target moves to the next day and the result is 25200. At exactly the target time it
		/// returns 0. Hour, minute and second must be valid for DateTime, or its constructor
		/// throws.
		/// </summary>
		public uint GetRemainTimeToFixedTimeEveryDay(uint hour, uint minute, uint second)
		{
			System.DateTime serverTime = GetRoughCurrentServerDateTime();
			System.DateTime fixedTime = new System.DateTime(serverTime.Year, serverTime.Month, serverTime.Day, (int)hour, (int)minute, (int)second);
			if (fixedTime < serverTime)
			{
				fixedTime = fixedTime.AddDays(1);
			}
			return (uint)(fixedTime - serverTime).TotalSeconds;
		}

		public CSecTime GetRoughCurrentServerSecTime()
		{
			CSecTime oCSecTime = new CSecTime();
			uint dwServerTime = this.GetRoughCurrentServerTime();
			oCSecTime.SetTime(dwServerTime);

			return oCSecTime;
		}

		public DateTime GetRoughCurrentServerDateTime()
		{
			uint dwServerTime = this.GetRoughCurrentServerTime();
			return CSecTime.ToDateTime(dwServerTime);
		}

		public DateTime GetDateTime(uint dwTime)
		{
			return CSecTime.ToDateTime(dwTime);
		}

		/// <summary>
		/// Runs one frame. A tick older than the last frame start is ignored. Otherwise it becomes
		/// the new frame start: network messages are processed, timers advance to it, and
		/// ProcessManager gets the elapsed time (a tick of 1033 after 1000 gives 33). Event and
		/// message dispatch are skipped for net-only calls and in small-client mode, where those
		/// objects are never built.
		/// </summary>
		public void ProcessMsg(uint dwGameTickCount, bool bOnlyNetMessage)
		{
			uint dwFrameTime = FrameBeginTime;
			if (dwGameTickCount < dwFrameTime) return;

			SetFrameBeginTime(dwGameTickCount);

			m_pNetServerProcessor.ProcessMessage(UInt32.MaxValue);
			m_pTimerMgr.Update(FrameBeginTime);

			if (ProcessManager != null)
			{
				ProcessManager.Update(FrameBeginTime - dwFrameTime);
			}

			if (!bOnlyNetMessage)
			{
				if (!m_bSmallClient)
				{
                    EventHandler.Update();
                    MessageDispatcher.Update();
				}
			}
		}

		public bool LoadLuaFile(String strFile)
		{
			return m_oClientCallBack.DoLuaFile(strFile);
		}

		public bool DoLuaString(String strLua)
		{
			return m_oClientCallBack.DoLuaString(strLua);
		}

		/// <summary>
		/// Lua access goes through the client callback, so these calls work only after Init has
		/// stored m_oClientCallBack.
		/// </summary>
		public object[] CallLuaFunction(String strFuncName, params object[] oArgs)
		{
			return m_oClientCallBack.CallLuaFunction(strFuncName, oArgs);
		}

		public void LOG_INF(String strLog)
		{
			CLogProcessor.Instance().LOG_INF("{0}", strLog);
		}

		public void LOG_DBG(String strLog)
		{
			CLogProcessor.Instance().LOG_DBG("{0}", strLog);
		}

		public void LOG_CRI(String strLog)
		{
			CLogProcessor.Instance().LOG_CRI("{0}", strLog);
		}

		public void LOG_WRN(String strLog)
		{
			CLogProcessor.Instance().LOG_WRN("{0}", strLog);
		}

		/// <summary>
		/// Set once Init2 succeeds, so repeated calls return true without rebuilding the tables.
		/// </summary>
		private bool m_bIsInit2;

		/// <summary>
		/// Builds the chapter manager, then the role, item and map tables, stopping at the first
		/// failure. A failed call can be retried, because the flag is set only after all four
		/// succeed.
		/// </summary>
		private bool Init2()
		{
			if (m_bIsInit2)
			{
				return true;
			}

			m_oChapterMgr = new CChapterMgr(this);
			if (null == m_oChapterMgr || !m_oChapterMgr.Init())
			{
				CLogProcessor.Instance().LOG_CRI("CCore::Init, m_oChapterMgr Init Fail!");
				return false;
			}

			// RoleTable
			m_poRoleTableMgr = new RoleTable(this);
			if (!m_poRoleTableMgr.Init())
			{
				CLogProcessor.Instance().LOG_CRI("CCore::Init, RoleTable Init Fail!");
				return false;
			}
			
			// ItemTable
			if (null == m_oItemTable || !m_oItemTable.Init(this))
			{
				CLogProcessor.Instance().LOG_CRI("CCore::Init, m_oItemTable Init Fail!");
				return false;
			}

			// MapCfgTable
			m_poMapTableMgr = new MapCfgTable(this);
			if (null == m_poMapTableMgr || !m_poMapTableMgr.Init())
			{
				CLogProcessor.Instance().LOG_CRI("CCore::Init, m_poMapTableMgr Init Fail!");
				return false;
			}

			m_bIsInit2 = true;
			return true;
		}

		/// <summary>
		/// Coroutine startup. The caller drives it with MoveNext, and each yield return null hands
		/// control back between heavy steps so loading can span frames. A null callback or any
		/// failing step logs a critical message and ends the enumeration early. Small-client mode
		/// stops after the timer manager, network processor and server list, and skips Lua, AI, the
		/// periodic acknowledgment timer and every gameplay manager.
		/// </summary>
		public IEnumerator Init(CTableMgr oTableMgr, String strResourceDirPath, ICoreCallBack oClientCallBack, uint dwGameTickCount, 
		                        bool bSmallClient = false, bool bIsTabFile = true, bool bIsBuildMode = false)
		{
			m_oTableMgr = oTableMgr;

			CLogProcessor.Instance().LOG_INF("CCore::Init, strResourceDirPath:{0}", strResourceDirPath);
			if (null == oClientCallBack)
			{
				CLogProcessor.Instance().LOG_CRI("CCore::Init, null == oClientCallBack!");
				yield break;
			}
			_SetFirstInit();

			// The wait-reply timers exist before any send, because every send method arms them.
			m_pPtcWaitReplyTimer = new CCorePtcWaitReplyTimer(this);
			m_pLongPtcWaitReplyTimer = new CCoreLongPtcWaitReplyTimer(this);

			m_bSmallClient = bSmallClient;
			// The timer manager is created before the network processor, which receives it in its
			// Init.
			m_pTimerMgr = new CTimerMgr();
			bool bRes = m_pTimerMgr.Init(dwGameTickCount);

			m_pNetServerProcessor = NetServer.CreateNetServerProcessor();
			bRes = m_pNetServerProcessor.Init(this, new CProtocolCfgMgr(), m_pTimerMgr, new COctetsStream(), bSmallClient);
			m_dwIP = 0;
			m_wPort = 0;
			m_strResourceDirPath = strResourceDirPath;
			m_oClientCallBack = oClientCallBack;
			m_dwTcpLinkID = 0;

			// serverlist.xml under the resource directory feeds m_oServerCfgMgr. _Connect uses it
			// to pick addresses and _SessionConnectServer to check zones.
			if (!m_oServerCfgMgr.Init(this, strResourceDirPath + "Tables/serverlist.xml"))
			{
				CLogProcessor.Instance().LOG_CRI("CCore::Init, m_oServerCfgMgr Fail!");
				yield break;
			}

			// m_pCore is set even in small-client mode, because the send methods call
			// m_oAckSendDataTimer.OnTimer directly.
			m_oAckSendDataTimer.m_pCore = this;
			if (!bSmallClient)
			{
				m_oLuaMgr = new LuaMgr();
				// Build mode still creates the LuaMgr but skips its initialisation.
				if (!bIsBuildMode && !m_oLuaMgr.Init(this, oTableMgr.m_strTableFileNameSuffix, bIsTabFile))
				{
					CLogProcessor.Instance().LOG_CRI("Core::Init, m_oLuaMgr Init Fail!");
					yield break;
				}

				// Armed with m_dwAckSendDataTimerInterval (150000 ms) and UInt32.MaxValue as its
				// count. Each firing checks whether the wait queue has grown enough to request an
				// acknowledgment.
				m_pTimerMgr.SetTimer(m_oAckSendDataTimer, "m_oAckSendDataTimer", m_dwAckSendDataTimerInterval, UInt32.MaxValue, 0);
				//関係
				m_oRelationProcessor.Init(this, null, null);

				// Every AI type is registered with the controller before its Init loads
				// ailist.txt.
				m_pAiController = AI.CreateAiController();
				m_pAiController.SetFileReader(oClientCallBack);				
				if (!CAiRegisterMgr.RegisterAllAi(m_pAiController))
				{
					CLogProcessor.Instance().LOG_CRI("CCore::Init, AiController _Register All Ai Fail!");
					yield break;
				}
				if (!m_pAiController.Init(strResourceDirPath + "Tables/ai/ailist.txt", m_pTimerMgr, m_oClientCallBack, this))
				{
					CLogProcessor.Instance().LOG_CRI("CCore::Init, AiController Init Fail!");
					yield break;
				}
				yield return null;

				m_oGmProcessor = new CGmProcessor();
				if (!m_oGmProcessor.Init())
				{
					CLogProcessor.Instance().LOG_CRI("CCore::Init, GmProcessor Init Fail!");
					yield break;
				}

				m_oEventProcessor = new CEventProcessor(this);
				m_oPathMgr = new CPathmgr();
				m_poScene = null;
				if (!m_oRewardStarConditionMgr.Init(this))
				{
					CLogProcessor.Instance().LOG_CRI("CCore::Init, RewardStarConditionMgr Init Fail!");
					yield break;
				}

				m_oRelationMgr = new CRelationMgr(this);
				if (!m_oRelationMgr.Init())
				{
					CLogProcessor.Instance().LOG_CRI("CCore::Init, m_oRelationMgr Init Fail!");
					yield break;
				}
                this.CoolDownManager = new global::core.skill.CoolDownManager();
				if (!this.CoolDownManager.Init())
				{
					CLogProcessor.Instance().LOG_CRI("CCore::Init, CoolDownManager Init Fail!");
					yield break;
				}
				yield return null;
				m_poAttributeGrowMgr = new AttributeGrowMgr(this);
				if (!m_poAttributeGrowMgr.Init())
				{
					CLogProcessor.Instance().LOG_CRI("CCore::Init, m_poAttributeGrowMgr Init Fail!");
					yield break;
				}

				// ProcessManager has no Init step; ProcessMsg updates it every frame once it
				// exists.
				processManager = new core.process.ProcessManager();

				m_pAiConditionMgr = new CAiConditionMgr(this);
				if (!m_pAiConditionMgr.Init())
				{
					CLogProcessor.Instance().LOG_CRI("CCore::Init, m_pAiConditionMgr Init Fail!");
					yield break;
				}

				m_pAiEffectMgr = new CAiEffectMgr(this);
				if (!m_pAiEffectMgr.Init())
				{
					CLogProcessor.Instance().LOG_CRI("CCore::Init, m_pAiEffectMgr Init Fail!");
					yield break;
				}

				m_pAiCfgMgr = new CAiCfgMgr(this);
				if (!m_pAiCfgMgr.Init(strResourceDirPath + "Tables/ai/aitable.txt"))
				{
					CLogProcessor.Instance().LOG_CRI("CCore::Init, m_pAiCfgMgr Init Fail!");
					yield break;
				}
				yield return null;

				m_oKungfuMgr = new KungfuMgr(this);

				// MessageDispatcher must exist before the first full ProcessMsg frame and before
				// OnLeaveScene, which clears its messages.
				MessageDispatcher = new core.message.Dispatcher();

                m_pChatProcessor = new core.chat.ChatProcessor(this);
                if (!m_pChatProcessor.Init())
                {
					CLogProcessor.Instance().LOG_CRI("CCore::Init, m_pChatProcessor Init Fail!");
                    yield break;
                }

                m_pFriendProcessor = new core.friend.FriendProcessor(this);
                if (!m_pFriendProcessor.Init())
                {
					CLogProcessor.Instance().LOG_CRI("CCore::Init, m_pFriendProcessor Init Fail!");
                    yield break;
                }
				yield return null;

                m_pGuildProcessor = new core.guild.GuildProcessor(this);
                if (!m_pGuildProcessor.Init())
                {
					CLogProcessor.Instance().LOG_CRI("CCore::Init, m_pGuildProcessor Init Fail!");
                    yield break;
                }
				yield return null;
                m_pGuardProcessor = new core.guild.GuardProcessor(this);
                if (!m_pGuardProcessor.Init())
                {
					CLogProcessor.Instance().LOG_CRI("CCore::Init, m_pGuardProcessor Init Fail!");
                    yield break;
                }
				yield return null;

                // The skill and buff managers both load from the Tables directory under the
                // resource path.
                this.m_oSkillManager = new core.common.skill.SkillManager(this);
                if (null == m_oSkillManager || !m_oSkillManager.Init(strResourceDirPath + "Tables/"))
                {
					CLogProcessor.Instance().LOG_CRI("CCore::Init, m_oSkillManager Init Fail!");
                    yield break;
                }
                yield return null;

                this.BuffManager = new global::core.buff.BuffManager(this);
				if (null == this.BuffManager || !this.BuffManager.Init(strResourceDirPath + "Tables/"))
                {
					CLogProcessor.Instance().LOG_CRI("CCore::Init, BuffManager Init Fail!");
                    yield break;
                }

                this.FightingGradeMgr = new FightingGradeMgr(this);
                if (null == this.FightingGradeMgr || !this.FightingGradeMgr.Init(strResourceDirPath + "Tables/FightingGradeScript.txt"))
                {
					CLogProcessor.Instance().LOG_CRI("CCore::Init, FightingGradeMgr Init Fail!");
                    yield break;
                }

				m_pDianJinProcessor = new DianJinProcessor(this);
				m_pPlayerAiTimer = new CPlayerAiTimer(this);

                m_pTianTiProcessor = new CTianTiProcessor(this);

                newMeridianTable = new NewMeridianTable(this);
                if (null == newMeridianTable || !newMeridianTable.Init())
                {
					CLogProcessor.Instance().LOG_CRI("CCore::Init, NewMeridianTable Init Fail!");
                    yield break;
                }
                newEnchantTable = new NewEnchantTable(this);
                if (null == newEnchantTable || !newEnchantTable.Init())
                {
					CLogProcessor.Instance().LOG_CRI("CCore::Init, NewEnchantTable Init Fail!");
                    yield break;
                }
                qingyuanBeRestrictedTable = new QingyuanBeRestrictedTable(this);
                if (null == qingyuanBeRestrictedTable || !qingyuanBeRestrictedTable.Init())
                {
					CLogProcessor.Instance().LOG_CRI("CCore::Init, QingyuanBeRestrictedTable Init Fail!");
                    yield break;
                }

                // A failure in the dependent table setup stops initialization.
                if (!this.Init2())
                {
                    yield break;
                }

			}

			// Reaching this log is the only sign that every startup step succeeded.
			CLogProcessor.Instance().LOG_INF("CCore::Init, Init Successful!");
			yield return null;
		}

#region <<Logic>>
		/// <summary>
		/// CloseSession arms this timer; when it fires it runs OnSessionClose for the link ID it
		/// recorded.
		/// </summary>
		CCloseSessionTimer m_oCloseSessionTimer = new CCloseSessionTimer();
		public uint m_dwCloseSessionTimerInterval = 3 * 1000;
		/// <summary>
		/// Time allowed for a cross-server move or return before OnCrossProcessingTimeout runs.
		/// </summary>
		public uint m_dwCrossProcessingTimerInterval = 10 * 1000;
		public CTimerMgr TimerMgr
		{
			get
			{
				return m_pTimerMgr;
			}
		}

		private void _SetFirstInit()
		{
			LearnedSkill.SetFirstInit();
		}

		/// <summary>
		/// Closes the current link and restores the not-connected sentinels. Sends are rejected
		/// afterwards until _Connect adopts a zone again.
		/// </summary>
		private void _ClearNetState()
		{
			m_pNetServerProcessor.SessionCloseByTcpLinkID(m_dwTcpLinkID);
			m_wZoneID = UInt16.MaxValue;
			m_dwTcpLinkID = 0;
		}

		/// <summary>
		/// Session ID 0 is ignored. For the current link, bNeedReConnect = true asks the network
		/// layer to reconnect and the link ID is cleared; OnSessionReConnect adopts the new link if
		/// it goes to the same address. A close on any other link only drops that link's address
		/// record.
		/// </summary>
		public void OnClose(uint dwTcpLinkID, ulong qwSessionID, out bool bNeedReConnect)
		{
			bNeedReConnect = false;
			if (0 == qwSessionID)
				return;
			CLogProcessor.Instance().LOG_WRN("CCore::OnClose, NetLink has Closed! TcpLinkID:{0}, CurTcpLinkID:{1}, SessionID:{2}", dwTcpLinkID, m_dwTcpLinkID, qwSessionID);
			_OnCloseIpAddressInfo(dwTcpLinkID);

			if (m_dwTcpLinkID == dwTcpLinkID)
			{
				bNeedReConnect = true;
				m_dwTcpLinkID = 0;
				m_oClientCallBack.OnClose(dwTcpLinkID, qwSessionID);
			}
		}

		/// <summary>
		/// Returns 0 for any link other than the current one.
		/// </summary>
		public uint GetPtcRecvSeq(uint dwTcpLinkID)
		{
			if (m_dwTcpLinkID == dwTcpLinkID)
			{
				return m_dwHasRecvMaxProtocolSeq;
			}
			return 0;
		}

		/// <summary>
		/// dwPtcSeq is the server's received sequence. Queued entries up to it are dropped and the
		/// rest are resent with their original numbers. Only after that is the connect retry timer
		/// stopped and the client told.
		/// </summary>
		public void OnConnect(uint dwTcpLinkID, ulong qwSessionID, uint dwPtcSeq)
		{
			CLogProcessor.Instance().LOG_INF("CCore::OnConnect, Connect Successful! TcpLinkID:{0}, CurTcpLinkID:{1}, SessionID:{2}", dwTcpLinkID, m_dwTcpLinkID, qwSessionID);
			_OnConnectIpAddressInfo(dwTcpLinkID);
			if (m_dwTcpLinkID == dwTcpLinkID)
			{
				OnProcessPtcAckRecvSeq(dwTcpLinkID, dwPtcSeq);
				_OnConnectForSendProtocol();

				TimerMgr.KillTimer(m_pConnectTimer);

				m_oClientCallBack.OnConnect(dwTcpLinkID, qwSessionID);
			}
		}

		/// <summary>
		/// Both wait-reply timers stop whichever link closed. For the current link, the scene is
		/// left. Then, unless a connect retry is pending, the link is cleared and either a return
		/// to the local server starts (when on a cross server) or the client is told. Because this
		/// also matches link ID 0 while disconnected, the OnSessionClose(0, 0) calls in the send
		/// methods run this full path.
		/// </summary>
		public void OnSessionClose(uint dwTcpLinkID, ulong qwSessionID)
		{
			TimerMgr.KillTimer(m_pLongPtcWaitReplyTimer);
			TimerMgr.KillTimer(m_pPtcWaitReplyTimer);

			CLogProcessor.Instance().LOG_WRN("CCore::OnSessionClose, NetLink has Closed! TcpLinkID:{0}, CurTcpLinkID:{1}, SessionID:{2}", dwTcpLinkID, m_dwTcpLinkID, qwSessionID);
			_OnCloseIpAddressInfo(dwTcpLinkID);

			if (m_dwTcpLinkID == dwTcpLinkID)
			{
				m_dwTcpLinkID = 0;
				// Without this, the pending CloseSession timer would run the same path a second
				// time.
				TimerMgr.KillTimer(m_oCloseSessionTimer);

				if (null != Scene && null != m_oAccount)
				{
					OnLeaveScene(Scene.SceneID, Scene.MapID, m_oAccount.GetAccountID(), false, true);
				}
				// While the connect timer is still waiting, retries continue and the client is not
				// told yet.
				if (!TimerMgr.HasWait(m_pConnectTimer))
				{
					_ClearNetState();
					if (m_bIsCross)
					{
						ReturnLocalServer();
					}
					else
					{
						_CancelCrossProcessing();
						m_oClientCallBack.OnSessionClose(dwTcpLinkID, qwSessionID);
					}
				}
			}
		}

		/// <summary>
		/// Like OnConnect, but no received sequence comes from the server, so nothing is trimmed
		/// before the resend. The client is not told while a cross-server move or return is in
		/// progress.
		/// </summary>
		public void OnSessionConnect(uint dwTcpLinkID, ulong qwSessionID)
		{
			CLogProcessor.Instance().LOG_INF("CCore::OnSessionConnect, Connect Successful! TcpLinkID:{0}, CurTcpLinkID:{1}, SessionID:{2}", dwTcpLinkID, m_dwTcpLinkID, qwSessionID);
			_OnConnectIpAddressInfo(dwTcpLinkID);

			if (m_dwTcpLinkID == dwTcpLinkID)
			{
				_OnConnectForSendProtocol();

				TimerMgr.KillTimer(m_pConnectTimer);

				if (!IsCrossProcessing() && !m_bReturnLocalServerProcessing)
				{
					m_oClientCallBack.OnSessionConnect(dwTcpLinkID, qwSessionID);
				}
			}
		}

		/// <summary>
		/// Adopts a new link ID only when it goes to the same IP and port that _Connect last
		/// stored.
		/// </summary>
		public void OnSessionReConnect(uint dwTcpLinkID, uint dwIP, ushort wPort)
		{
			if (m_dwIP == dwIP && m_wPort == wPort)
			{
				m_dwTcpLinkID = dwTcpLinkID;
			}
		}

		/// <summary>
		/// When a link connects, its address leaves the filter, but only if the filter still holds
		/// the same port for that IP. A later attempt to the same IP on another port overwrites the
		/// entry and keeps it.
		/// </summary>
		private void _OnConnectIpAddressInfo(uint dwTcpLinkID)
		{
			if (m_oMapAddressInfo.ContainsKey(dwTcpLinkID))
			{
				CAddressInfo oCAddressInfo = m_oMapAddressInfo[dwTcpLinkID];
				if (m_oMapAddressFilter.ContainsKey(oCAddressInfo.m_strIP) && m_oMapAddressFilter[oCAddressInfo.m_strIP] == oCAddressInfo.m_wPort)
				{
					m_oMapAddressFilter.Remove(oCAddressInfo.m_strIP);
				}
			}
		}

		private void _OnCloseIpAddressInfo(uint dwTcpLinkID)
		{
			m_oMapAddressInfo.Remove(dwTcpLinkID);
		}

		/// <summary>
		/// Stops the 10-second timeout, keeps the list and closes the link, then hands the list to
		/// the client.
		/// </summary>
		public void OnReplyAccountBriefInfoList(List<AccountBriefInfo> oVecAccountBriefInfo)
		{
			m_pTimerMgr.KillTimer(m_pReqAccountBriefInfoListTimer);
			m_oVecAccountBriefInfo = oVecAccountBriefInfo;
			_ClearNetState();
			m_oClientCallBack.OnReplyAccountBriefInfoList(oVecAccountBriefInfo);
		}

		/// <summary>
		/// Connects to the zone and sends a login with m_bIsLoginForGetAllAccount set.
		/// OnReqAccountBriefInfoListTimerout handles the case where no reply arrives within
		/// m_dwReqAccountBriefInfoListTimerInterval (10000 ms).
		/// </summary>
		public bool ReqAccountBriefInfoList(ushort wZoneID, String strUserIdentity, String strToken, String strPlatform, String strMac, ushort wOs)
		{
			CLogProcessor.Instance().LOG_INF("CCore::ReqAccountBriefInfoList, strUserIdentity:{0}", strUserIdentity);
			if (!_SessionConnectServer(wZoneID))
			{
				CLogProcessor.Instance().LOG_INF("CCore::ReqAccountBriefInfoList, strUserIdentity:{0}, _SessionConnectServer Fail!", strUserIdentity);
				return false;
			}

			PtcC2RReq_Login oPtcC2RReq_Login = new PtcC2RReq_Login();

			oPtcC2RReq_Login.m_oLoginArg.m_strUserIdentity = strUserIdentity;
			oPtcC2RReq_Login.m_oLoginArg.m_strToken = strToken;
			oPtcC2RReq_Login.m_oLoginArg.m_bIsLoginForGetAllAccount = true;
						
			oPtcC2RReq_Login.m_oLoginArg.m_strMac = strMac;
			oPtcC2RReq_Login.m_oLoginArg.m_strPlatform = strPlatform;
			oPtcC2RReq_Login.m_oLoginArg.m_wOs = wOs;
			
			if (!SendProtocol(oPtcC2RReq_Login))
			{
				CLogProcessor.Instance().LOG_INF("CCore::ReqAccountBriefInfoList, strUserIdentity:{0}, SendProtocol Fail!", strUserIdentity);
				return false;
			}
			m_pReqAccountBriefInfoListTimer.m_pCore = this;
			m_pTimerMgr.SetTimer(m_pReqAccountBriefInfoListTimer, "m_pReqAccountBriefInfoListTimer", m_dwReqAccountBriefInfoListTimerInterval, 1, 0);
			return true;
		}

		/// <summary>
		/// Tears down in order: cooldowns and the player AI timer first, then the network
		/// processor, then the timer manager, client callback and close-session timer references.
		/// Other managers are left as they are.
		/// </summary>
		public void UnInit()
		{
            if (this.CoolDownManager != null)
            {
                this.CoolDownManager.UnInit();
            }

			if (m_pPlayerAiTimer != null)
			{
				m_pPlayerAiTimer.UnInit();
			}

			if (m_pNetServerProcessor != null)
			{
				m_pNetServerProcessor.UnInit();
				m_pNetServerProcessor = null;
			}

			if (m_pTimerMgr != null)
			{
				m_pTimerMgr = null;
			}

			m_oClientCallBack = null;
			m_oCloseSessionTimer = null;
		}

		/// <summary>
		/// Fetches the body at httpAddress synchronously and returns it as text. Request failures
		/// surface as WebRequest exceptions.
		/// </summary>
		public string GetConnetAddress(string httpAddress)
		{
			using (Stream s = WebRequest.Create(httpAddress).GetResponse().GetResponseStream())
			using (TextReader rd = new StreamReader(s))
				return rd.ReadToEnd();
		}
		#endregion

#region <<Synchronous>>

		/// <summary>
		/// Starts a connection with retries. The connect timer is armed with an interval of
		/// m_dwTimeOutSecond + 3000 (9000 ms by default) and m_dwReConnectServerCount as its count,
		/// and each firing calls _Connect again until OnConnect or OnSessionConnect kills it. Zone
		/// 0 skips the server-list check; any other zone must have a configuration.
		/// </summary>
		private bool _SessionConnectServer(ushort wZoneID)
		{
			TimerMgr.KillTimer(m_pConnectTimer);
			CLogProcessor.Instance().LOG_INF("CCore::SessionConnectServer, zoneID:{0}", wZoneID);

			if (0 != wZoneID && m_oServerCfgMgr.GetServerCfg(wZoneID) == null)
			{
				CLogProcessor.Instance().LOG_INF("CCore::SessionConnectServer, zoneID:{0} is error!", wZoneID);
				return false;
			}

			m_pConnectTimer.m_pCore = this;
			m_pConnectTimer.m_wZoneID = wZoneID;

			TimerMgr.SetTimer(m_pConnectTimer, "ConnectTimer", m_dwTimeOutSecond + 3 * 1000, m_dwReConnectServerCount, 0);
			if (!_Connect(wZoneID))
			{
				return false;
			}
			return true;
		}

		public TxtTabFile CreateTxtTabFile(bool bColTitle = false)
		{
			return new TxtTabFile(bColTitle);
		}

		/// <summary>
		/// Writes exactly os.Size() bytes from os.Data(). The result is always true, so any failure
		/// shows up only as an exception from FileStream.
		/// </summary>
		public bool WriteFileStream(COctetsStream os, String strFileName)
		{
			// Create truncates an existing file, so only the new stream's bytes remain.
			FileStream fs = new FileStream(strFileName, FileMode.Create, FileAccess.Write);
			fs.Write(os.Data(), 0, (int)os.Size());
			fs.Flush();
			fs.Close();

			return true;
		}

		/// <summary>
		/// Closes the current link at once through the processor. Returns false when there is no
		/// processor or no link.
		/// </summary>
		public bool Close()
		{
			if (null == m_pNetServerProcessor)
			{
				return false;
			}

			if (m_dwTcpLinkID == 0)
			{
				return false;
			}

			return m_pNetServerProcessor.Close(m_dwTcpLinkID);
		}

		/// <summary>
		/// Syncs online time, then closes the session by link ID and arms a 3000 ms timer with
		/// count 1 that calls OnSessionClose for that link. That way the close handling runs even
		/// if no close event comes back; OnSessionClose kills the timer if the event arrives first.
		/// </summary>
		public bool CloseSession()
		{
			if (null == m_pNetServerProcessor)
			{
				return false;
			}

			if (m_dwTcpLinkID == 0)
			{
				return false;
			}
            
            if (this.Account != null && 
                this.Account.OnlineRewards != null)
            {
                this.Account.OnlineRewards.SyncOnlineTime();
            }

			// The link ID is stored before closing, because OnSessionClose only acts when it
			// matches m_dwTcpLinkID.
			m_oCloseSessionTimer.m_dwTcpLinkID = m_dwTcpLinkID;
			m_oCloseSessionTimer.m_pCore = this;
			if (!m_pNetServerProcessor.SessionCloseByTcpLinkID(m_dwTcpLinkID))
			{
				return false;
			}

			TimerMgr.SetTimer(m_oCloseSessionTimer, "m_oCloseSessionTimer", m_dwCloseSessionTimerInterval, 1, 0);
			return true;
		}

		/// <summary>
		/// Resends every unacknowledged entry on the new link, in queue order and with its original
		/// sequence number. Each entry's kind picks the method: protocol or RPC, object or raw
		/// stream. The direct OnTimer call then requests an acknowledgment if 150 or more entries
		/// remain.
		/// </summary>
		private void _OnConnectForSendProtocol()
		{
			if (m_dwTcpLinkID != 0)
			{
				foreach (CWaitProtocol oPtc in m_oVecWaitProtocol)
				{
					if (oPtc.m_bPtc)
					{
						if (null != oPtc.m_pData)
							m_pNetServerProcessor.Send(m_dwTcpLinkID, (CProtocol)oPtc.m_pData, oPtc.m_dwPtcSeq);
						else
							m_pNetServerProcessor.Send(m_dwTcpLinkID, oPtc.m_dwProtocolID, oPtc.m_oOctetsStream, oPtc.m_dwPtcSeq);
					}
					else
					{
						if (null != oPtc.m_pData)
							m_pNetServerProcessor.CallRpc(m_dwTcpLinkID, oPtc.m_dwProtocolID, oPtc.m_pData, oPtc.m_dwPtcSeq);
						else
							m_pNetServerProcessor.CallLuaRpc(m_dwTcpLinkID, oPtc.m_dwProtocolID, oPtc.m_dwRpcTimeOut, oPtc.m_strRpcName, oPtc.m_oOctetsStream, oPtc.m_dwPtcSeq);
					}
				}
				m_oAckSendDataTimer.OnTimer();
			}
		}

		/// <summary>
		/// Runs the before-send handlers and arms both wait-reply timers. A non-system protocol
		/// gets the next sequence number and pProtocol.Clone() is queued for resend; a system
		/// protocol goes out with sequence 0 and is not queued. A missing processor or zone runs
		/// OnSessionClose(0, 0) and returns false; a null protocol returns false. Otherwise the
		/// result is true, whatever the processor's Send does.
		/// </summary>
		public bool SendProtocol(CProtocol pProtocol)
		{
			if (null == m_pNetServerProcessor)
			{
				OnSessionClose(0, 0);
				return false;
			}

			if (m_wZoneID == UInt16.MaxValue)
			{
				OnSessionClose(0, 0);
				return false;
			}

			if (null == pProtocol)
			{
				return false;
			}

			List<SendProtocolHandlerDelegate> list = GetBeforeSendProtocolHandlerDelegate(pProtocol.GetProtocolID());
			if (null != list)
			{
				for (int i = 0; i < list.Count; ++i)
				{
					list[i](pProtocol.GetProtocolID(), pProtocol);
				}
			}

			// Each send that passes the checks sets both timers again, so only a reply after the
			// latest send cancels them in OnRecvPtc.
			TimerMgr.SetTimer(m_pLongPtcWaitReplyTimer, "m_pLongCorePtcWaitReplyTimer", m_dwLongPtcWaitReplyTimerInterval, 1, 0);
			TimerMgr.SetTimer(m_pPtcWaitReplyTimer, "m_pCorePtcWaitReplyTimer", m_pNetServerProcessor.GetPtcWaitReplyTime(), 1, 0);

			uint dwPtcSeq = 0;
			if (!m_pNetServerProcessor.GetProtocolInfoMgr().IsSystemProtocol(pProtocol.GetProtocolID()))
			{
				CWaitProtocol oCWaitProtocol = new CWaitProtocol();
				oCWaitProtocol.m_dwPtcSeq = m_dwNextSendProtocolSeq;
				dwPtcSeq = m_dwNextSendProtocolSeq;
				++m_dwNextSendProtocolSeq;
				oCWaitProtocol.m_dwProtocolID = pProtocol.GetProtocolID();
				oCWaitProtocol.m_pData = pProtocol.Clone();
				oCWaitProtocol.m_bPtc = true;
				m_oVecWaitProtocol.AddLast(oCWaitProtocol);
			}

			m_pNetServerProcessor.Send(m_dwTcpLinkID, pProtocol, dwPtcSeq);

			// Whenever the queue size reaches a multiple of m_dwSendReqPtcRecvCount (150, 300 and
			// so on), this triggers an acknowledgment request. OnAckSendDataTimer then sends it,
			// since the count is at least 150.
			if (m_oVecWaitProtocol.Count % m_dwSendReqPtcRecvCount == 0 && m_oVecWaitProtocol.Count > 0)
			{
				m_oAckSendDataTimer.OnTimer();
			}

			list = GetAfterSendProtocolHandlerDelegate(pProtocol.GetProtocolID());
			if (null != list)
			{
				for (int i = 0; i < list.Count; ++i)
				{
					list[i](pProtocol.GetProtocolID(), pProtocol);
				}
			}

			return true;
		}

		/// <summary>
		/// Stream variant of SendProtocol. The queued entry holds a new COctetsStream assigned from
		/// the caller's data and a null m_pData, so _OnConnectForSendProtocol resends it by ID and
		/// stream. No before-send or after-send handlers run here.
		/// </summary>
		public bool SendProtocolByStream(uint dwPtcID, COctetsStream roOctetsStream)
		{
			if (null == m_pNetServerProcessor)
			{
				OnSessionClose(0, 0);
				return false;
			}

			if (m_wZoneID == UInt16.MaxValue)
			{
				OnSessionClose(0, 0);
				return false;
			}

			if (null == roOctetsStream)
			{
				return false;
			}

			TimerMgr.SetTimer(m_pLongPtcWaitReplyTimer, "m_pLongCorePtcWaitReplyTimer", m_dwLongPtcWaitReplyTimerInterval, 1, 0);
			TimerMgr.SetTimer(m_pPtcWaitReplyTimer, "m_pCorePtcWaitReplyTimer", m_pNetServerProcessor.GetPtcWaitReplyTime(), 1, 0);

			uint dwPtcSeq = 0;
			if (!m_pNetServerProcessor.GetProtocolInfoMgr().IsSystemProtocol(dwPtcID))
			{
				CWaitProtocol oCWaitProtocol = new CWaitProtocol();
				oCWaitProtocol.m_dwPtcSeq = m_dwNextSendProtocolSeq;
				dwPtcSeq = m_dwNextSendProtocolSeq;
				++m_dwNextSendProtocolSeq;
				oCWaitProtocol.m_dwProtocolID = dwPtcID;
				oCWaitProtocol.m_pData = null;
				oCWaitProtocol.m_oOctetsStream = new COctetsStream();
				oCWaitProtocol.m_oOctetsStream.Assign(roOctetsStream.Data(), roOctetsStream.Size());
				oCWaitProtocol.m_bPtc = true;
				m_oVecWaitProtocol.AddLast(oCWaitProtocol);
			}

			m_pNetServerProcessor.Send(m_dwTcpLinkID, dwPtcID, roOctetsStream, dwPtcSeq);

			if (m_oVecWaitProtocol.Count % m_dwSendReqPtcRecvCount == 0 && m_oVecWaitProtocol.Count > 0)
			{
				m_oAckSendDataTimer.OnTimer();
			}
			return true;
		}

		/// <summary>
		/// RPC variant of SendProtocol. It queues pArg.Clone() with m_bPtc false, so a resend goes
		/// through CallRpc. It runs the same before-send and after-send handlers, keyed by
		/// dwRpcType.
		/// </summary>
		public bool CallRpc(uint dwRpcType, CData pArg)
		{
			if (null == m_pNetServerProcessor)
			{
				OnSessionClose(0, 0);
				return false;
			}

			if (m_wZoneID == UInt16.MaxValue)
			{
				OnSessionClose(0, 0);
				return false;
			}

			if (null == pArg)
			{
				return false;
			}

			List<SendProtocolHandlerDelegate> list = GetBeforeSendProtocolHandlerDelegate(dwRpcType);
			if (null != list)
			{
				for (int i = 0; i < list.Count; ++i)
				{
					list[i](dwRpcType, pArg);
				}
			}

			TimerMgr.SetTimer(m_pLongPtcWaitReplyTimer, "m_pLongCorePtcWaitReplyTimer", m_dwLongPtcWaitReplyTimerInterval, 1, 0);
			TimerMgr.SetTimer(m_pPtcWaitReplyTimer, "m_pPtcWaitReplyTimer", m_pNetServerProcessor.GetPtcWaitReplyTime(), 1, 0);

			uint dwPtcSeq = 0;
			if (!m_pNetServerProcessor.GetProtocolInfoMgr().IsSystemProtocol(dwRpcType))
			{
				CWaitProtocol oCWaitProtocol = new CWaitProtocol();
				oCWaitProtocol.m_dwPtcSeq = m_dwNextSendProtocolSeq;
				dwPtcSeq = m_dwNextSendProtocolSeq;
				++m_dwNextSendProtocolSeq;
				oCWaitProtocol.m_dwProtocolID = dwRpcType;
				oCWaitProtocol.m_pData = pArg.Clone();
				oCWaitProtocol.m_bPtc = false;
				m_oVecWaitProtocol.AddLast(oCWaitProtocol);
			}

			m_pNetServerProcessor.CallRpc(m_dwTcpLinkID, dwRpcType, pArg, dwPtcSeq);
			if (m_oVecWaitProtocol.Count % m_dwSendReqPtcRecvCount == 0 && m_oVecWaitProtocol.Count > 0)
			{
				m_oAckSendDataTimer.OnTimer();
			}

			list = GetAfterSendProtocolHandlerDelegate(dwRpcType);
			if (null != list)
			{
				for (int i = 0; i < list.Count; ++i)
				{
					list[i](dwRpcType, pArg);
				}
			}
			return true;
		}

		/// <summary>
		/// Unlike the other senders, a missing processor or zone just returns false without calling
		/// OnSessionClose, and no send handlers run. The timeout and name are stored in the queue
		/// entry, so a resend repeats the call with the same values.
		/// </summary>
		public bool CallLuaRpc(uint dwRpcID, uint dwRpcTimeOut, string strRpcName, COctetsStream pArg)
		{
			if (null == m_pNetServerProcessor)
			{
				return false;
			}

			if (m_wZoneID == UInt16.MaxValue)
			{
				return false;
			}

			if (null == pArg)
			{
				return false;
			}

			TimerMgr.SetTimer(m_pLongPtcWaitReplyTimer, "m_pLongCorePtcWaitReplyTimer", m_dwLongPtcWaitReplyTimerInterval, 1, 0);
			TimerMgr.SetTimer(m_pPtcWaitReplyTimer, "m_pPtcWaitReplyTimer", m_pNetServerProcessor.GetPtcWaitReplyTime(), 1, 0);

			uint dwPtcSeq = 0;
			if (!m_pNetServerProcessor.GetProtocolInfoMgr().IsSystemProtocol(dwRpcID))
			{
				CWaitProtocol oCWaitProtocol = new CWaitProtocol();
				oCWaitProtocol.m_dwPtcSeq = m_dwNextSendProtocolSeq;
				dwPtcSeq = m_dwNextSendProtocolSeq;
				++m_dwNextSendProtocolSeq;
				oCWaitProtocol.m_dwProtocolID = dwRpcID;
				oCWaitProtocol.m_pData = null;
				oCWaitProtocol.m_oOctetsStream = new COctetsStream();
				oCWaitProtocol.m_oOctetsStream.Assign(pArg.Data(), pArg.Size());
				oCWaitProtocol.m_bPtc = false;
				oCWaitProtocol.m_dwRpcTimeOut = dwRpcTimeOut;
				oCWaitProtocol.m_strRpcName = strRpcName;			
				m_oVecWaitProtocol.AddLast(oCWaitProtocol);
			}

			m_pNetServerProcessor.CallLuaRpc(m_dwTcpLinkID, dwRpcID, dwRpcTimeOut, strRpcName, pArg, dwPtcSeq);
			if (m_oVecWaitProtocol.Count % m_dwSendReqPtcRecvCount == 0 && m_oVecWaitProtocol.Count > 0)
			{
				m_oAckSendDataTimer.OnTimer();
			}
			return true;
		}

		public CAccount GetAccount()
		{
			return m_oAccount;
		}

		/// <summary>
		/// Sends the charge type and sub ID as RPC 427. OnGetChargeSn forwards a serial string to
		/// the client.
		/// </summary>
		public void GetChargeSn(ERMBChargeType eRMBChargeType, uint dwSubID)
		{
			GetChargeSnArg oCGetChargeSnArg = new GetChargeSnArg();
			oCGetChargeSnArg.m_eRMBChargeType = eRMBChargeType;
			oCGetChargeSnArg.m_dwSubID = dwSubID;
			this.CallRpc(427, oCGetChargeSnArg);
		}

		public void OnGetChargeSn(string strChargeSn)
		{
			m_oClientCallBack.OnGetChargeSn(strChargeSn);
		}

		public bool LoginAccount(ushort wZoneID, String strUserIdentity, String strToken, String strActivateCode, String strPlatform, String strMac, ushort wOs)
		{
			return _LoginAccount(wZoneID, strUserIdentity, strToken, false, strActivateCode, strPlatform, strMac, wOs, false);
		}

		/// <summary>
		/// Logs in by account ID: the ID's decimal text is the user identity, the token is empty
		/// and bByAccountID is set.
		/// </summary>
		public bool LoginAccountByAccountID(ushort wZoneID, ulong qwAccountID)
		{
			return _LoginAccount(wZoneID, qwAccountID.ToString(), String.Empty, false, String.Empty, String.Empty, String.Empty, 0, true);
		}

		public void ReInit()
		{
		}

		/// <summary>
		/// Shared login path for normal logins, account-ID logins and cross-server session logins.
		/// It connects with retries, sends the login protocol, then replaces m_oAccount with a
		/// fresh CAccount. Success means only that the request was sent.
		/// </summary>
		private bool _LoginAccount(ushort wZoneID, String strUserIdentity, String strToken, bool bSessionLogin, String strActivateCode, String strPlatform, String strMac, ushort wOs, bool bByAccountID)
		{
			CLogProcessor.Instance().LOG_INF("CCore::LoginAccount, ZoneID:{0} strUserIdentity:{1}, bSessionLogin:{2}", wZoneID, strUserIdentity, bSessionLogin);
			if (!_SessionConnectServer(wZoneID))
			{
				CLogProcessor.Instance().LOG_INF("CCore::_SessionConnectServer, Fail!");
				return false;
			}

			PtcC2RReq_Login oPtcC2RReq_Login = new PtcC2RReq_Login();
			oPtcC2RReq_Login.m_oLoginArg.m_strActivateCode = strActivateCode;
			oPtcC2RReq_Login.m_oLoginArg.m_strServerName = wZoneID.ToString();
			oPtcC2RReq_Login.m_oLoginArg.m_strUserIdentity = strUserIdentity;
			oPtcC2RReq_Login.m_oLoginArg.m_strToken = strToken;
			oPtcC2RReq_Login.m_oLoginArg.m_bIsSessionLogin = bSessionLogin;
			oPtcC2RReq_Login.m_oLoginArg.m_strPlatform = strPlatform;
			oPtcC2RReq_Login.m_oLoginArg.m_strMac = strMac;
			oPtcC2RReq_Login.m_oLoginArg.m_wOs = wOs;
			oPtcC2RReq_Login.m_oLoginArg.m_bByAccountID = bByAccountID;
			
			// Stored so StartCrossServer and ReturnLocalServer can repeat the login with the same
			// device data.
			m_strPlatform = strPlatform;
			m_strMac = strMac;
			m_wOs = wOs;

			if (!SendProtocol(oPtcC2RReq_Login))
			{
				CLogProcessor.Instance().LOG_INF("CCore::LoginAccount, Connect Fail");
				return false;
			}

			// Each login makes a new account object. A caller that needs the old AccountInfo must
			// read it before calling this, as StartCrossServer does.
			m_oAccount = new CAccount(this, m_oClientCallBack);
			m_pTimerMgr.KillTimer(m_pReqAccountBriefInfoListTimer);
			return true;
		}

		public bool RequestItemBag(EItemType m_eItemType)
		{
			if (null == m_oAccount)
			{
				return false;
			}
			ItemReqArg oItemBagReqCfgArg = new ItemReqArg();
			oItemBagReqCfgArg.m_eItemType = m_eItemType;
			if (!CallRpc(204, oItemBagReqCfgArg))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// The start server time is stored whatever the result. On success, CSecTime.Init receives
		/// the login server time, the account and its processors are built from oAccountInfo, and a
		/// new NoticeProcessor is created. bCallBack false hides the internal relogins of
		/// cross-server moves from the client.
		/// </summary>
		public void OnLoginAccount(ECliRetCode nRetCode, AccountInfo oAccountInfo, uint dwStartServerTime, uint dwLoginServerTime, bool bCallBack = true)
		{
			CSecTime oCSecServerTime = new CSecTime();
			oCSecServerTime.SetTime(dwStartServerTime);

			CLogProcessor.Instance().LOG_INF("CCore::OnLoginAccount, nRetCode:{0}, oAccountInfo:{1}, StartServerTime:{2}", nRetCode, oAccountInfo.m_qwAccountID, oCSecServerTime);			
			m_oStartServerTime = oCSecServerTime;

			if ((int)ECliRetCode.ECRC_SUCCESS == (int)nRetCode)
			{
				CSecTime.Init(dwLoginServerTime);
				OnAccountInfo(oAccountInfo);
				m_pNoticeProcessor = new NoticeProcessor(this);
				m_pNoticeProcessor.Init();
			}

			if (bCallBack)
			{
				m_oClientCallBack.OnLoginAccount(nRetCode, oAccountInfo, dwStartServerTime);
			}
		}

		public void OnFirstAccountInfo(AccountInfo oAccountInfo)
		{
			OnAccountInfo(oAccountInfo);
		}

		public void OnSyncAccountInfo(AccountInfo oAccountInfo)
		{
			CLogProcessor.Instance().LOG_INF("OnSyncAccountInfo");
			_OnAccountInfo(oAccountInfo);
		}

		/// <summary>
		/// Rebuilds the per-account processors from oAccountInfo and initialises m_oAccount with
		/// it, so m_oAccount must already exist. m_poYaBiao is the only previous processor given
		/// UnInit before it is replaced.
		/// </summary>
		public void _OnAccountInfo(AccountInfo oAccountInfo)
		{
			m_poCampaign = new CampaignProcessor(this, oAccountInfo.m_oAccountMainData.m_oCampaignMissionInfo);
			m_poWuShuang = new WuShuangProcessor(this, oAccountInfo.m_oAccountMainData.m_oWuShuangInfo);
			m_poEnChou = new EnChouProcessor(this, oAccountInfo.m_oAccountMainData.m_oEnChouInfo);
			m_pTaoHua = new TaoHuaProcessor(this, oAccountInfo.m_oAccountMainData.m_oTaoHuaData);
			m_poArena = new ArenaProcessor(this);
			m_poZhengBa = new ZhengBaProcessor(this, oAccountInfo.m_oAccountSummary.m_oZhengBaData);
			m_oAccount.Init(oAccountInfo);

			if (m_poYaBiao != null)
			{
				m_poYaBiao.UnInit();
			}
			m_poYaBiao = new YaBiaoProcessor(this, oAccountInfo.m_oAccountSummary.m_oYaBiaoData);
			m_poYaBiao.Init();

			m_poHundredsTowers = new HundredsTowersProcessor(this, oAccountInfo.m_oAccountMainData.m_oHundredsTowersInfo);

			m_pHeroChainProcessor = new HeroChainProcessor(this);
		}
		/// <summary>
		/// Full account load. OnSyncAccountInfo does the same rebuild without
		/// FriendProcessor.OnLogin.
		/// </summary>
		public void OnAccountInfo(AccountInfo oAccountInfo)
		{
			_OnAccountInfo(oAccountInfo);
			FriendProcessor.OnLogin();
		}

		/// <summary>
		/// Leaves the current scene. The client hears about the logout only when no cross-server
		/// move or return is in progress and the core is not on a cross server.
		/// </summary>
		public void OnLogout(LogoutInfo oLogoutInfo)
		{
			if (null == m_oClientCallBack)
			{
				return;
			}

			if (null != Scene && null != m_oAccount)
			{
				OnLeaveScene(Scene.SceneID, Scene.MapID, m_oAccount.GetAccountID(), false, true);
				m_poScene = null;
			}

			if (!IsCrossProcessing() && !m_bIsCross && !m_bReturnLocalServerProcessing)
			{
				m_oClientCallBack.OnLogout(oLogoutInfo);
			}
		}

		public bool LeaveScene()
		{
			if (null == m_oAccount)
			{
				return false;
			}
			PtcC2MReq_LeaveScene oPtcC2MReq_LeaveScene = new PtcC2MReq_LeaveScene();
			if (!SendProtocol(oPtcC2MReq_LeaveScene))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Syncs online time before sending the logout request. The result is whether the request
		/// was sent.
		/// </summary>
		public bool Logout()
		{
            if (this.Account != null && 
                this.Account.OnlineRewards != null)
            {
                this.Account.OnlineRewards.SyncOnlineTime();
            }

			PtcC2RReq_Logout oPtcC2RReq_Logout = new PtcC2RReq_Logout();
			if (!SendProtocol(oPtcC2RReq_Logout))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// A cross-server move or return is in progress exactly while this timer reference is set.
		/// </summary>
		public bool IsCrossProcessing()
		{
			return null != m_pCrossProcessingTimer;
		}

		/// <summary>
		/// Kills the cross timer and clears the reference that IsCrossProcessing tests.
		/// </summary>
		private void _CancelCrossProcessing()
		{
			TimerMgr.KillTimer(m_pCrossProcessingTimer);
			m_pCrossProcessingTimer = null;
		}

		/// <summary>
		/// Moves to another zone. It marks the cross state, starts the 10000 ms cross timeout, then
		/// logs in with the cross session key as a session login. The account data is captured
		/// first because _LoginAccount replaces m_oAccount. OnLoginAccount then rebuilds the new
		/// account from that data without a client callback. If the login cannot start, the timeout
		/// is cancelled and false is returned.
		/// </summary>
		public bool StartCrossServer(ushort wZoneID)
		{
			m_bIsCross = true;
			m_pCrossProcessingTimer = new CCrossProcessingTimer();
			m_pCrossProcessingTimer.m_pCore = this;
			TimerMgr.SetTimer(m_pCrossProcessingTimer, "m_pCrossProcessingTimer", m_dwCrossProcessingTimerInterval, 1, 0);
            
			AccountInfo oAccountInfo = m_oAccount.AccountInfo;
			if (!_LoginAccount(wZoneID, m_oAccount.GetAccountID().ToString(), m_strCrossSessionKey, true, String.Empty, m_strPlatform, m_strMac, m_wOs, false))
			{
				_CancelCrossProcessing();
				return false;
			}

			OnLoginAccount(ECliRetCode.ECRC_SUCCESS, oAccountInfo, m_oStartServerTime.GetTimeSec(), CSecTime.GetCurTime().GetTimeSec(), false);
			return true;
		}

		/// <summary>
		/// Goes back to the account's source zone through the same session-login path.
		/// m_bReturnLocalServerProcessing stays true until OnEnterScene. Meanwhile it keeps
		/// OnSessionConnect and OnLogout from reaching the client, and makes
		/// OnCrossProcessingTimeout close the session instead of trying again. With no account, the
		/// timeout is cancelled and the client is told at once.
		/// </summary>
		public bool ReturnLocalServer()
		{
			m_bReturnLocalServerProcessing = true;
			m_bIsCross = false;
			m_pCrossProcessingTimer = new CCrossProcessingTimer();
			m_pCrossProcessingTimer.m_pCore = this;
			TimerMgr.SetTimer(m_pCrossProcessingTimer, "m_pCrossProcessingTimer", m_dwCrossProcessingTimerInterval, 1, 0);

			if (null == m_oAccount)
			{
				_CancelCrossProcessing();
				m_oClientCallBack.OnSessionClose(0, 0);
				return false;
			}

			AccountInfo oAccountInfo = m_oAccount.AccountInfo;
			if (!_LoginAccount(oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wSrcZoneID, m_oAccount.GetAccountID().ToString(),
				m_strCrossSessionKey, true, String.Empty, m_strPlatform, m_strMac, m_wOs, false))
			{
				return false;
			}

			OnLoginAccount(ECliRetCode.ECRC_SUCCESS, oAccountInfo, m_oStartServerTime.GetTimeSec(), CSecTime.GetCurTime().GetTimeSec(), false);
			return true;
		}
        /// <summary>
        /// Sends the enter-scene request. It needs a logged-in account and non-null scene info.
        /// </summary>
        public bool EnterScene(ushort wMapID, EnterSceneInfo oEnterSceneInfo)
		{
			if (null == m_oAccount)
			{
				return false;
			}

			if (null == oEnterSceneInfo)
			{
				return false;
			}

			PtcC2GReq_EnterScene oPtcC2GReq_EnterScene = new PtcC2GReq_EnterScene();

			oPtcC2GReq_EnterScene.m_wMapID = wMapID;
			oPtcC2GReq_EnterScene.m_oEnterSceneInfo = oEnterSceneInfo;
			if (!SendProtocol(oPtcC2GReq_EnterScene))
			{
				return false;
			}
			return true;
		}

        /// <summary>
        /// Entering a scene ends any cross-server move or return. On a normal notification, units
        /// and the scene are always rebuilt, but the client callback is skipped when map 1 is
        /// entered right after leaving map 1 (OnLeaveScene sets m_wLastMapID). When
        /// m_bIsGameServerClose is set, nothing is rebuilt unless the map changed or the current
        /// scene is an online scene.
        /// </summary>
        public void OnEnterScene(UInt64 qwSceneID, ushort wMapID, NtfEnterSceneInfo oNtfEnterSceneInfo)
		{
			CLogProcessor.Instance().LOG_INF("CCore::OnEnterScene, qwSceneID:{0}, wMapID:{1}, m_bIsGameServerClose:{2}", qwSceneID, wMapID, oNtfEnterSceneInfo.m_bIsGameServerClose);
			if (null == m_oAccount)
			{
				CLogProcessor.Instance().LOG_WRN("CCore::OnEnterScene, null == m_oAccount");
				return;
			}

			m_bReturnLocalServerProcessing = false;
			_CancelCrossProcessing();

			if (!oNtfEnterSceneInfo.m_bIsGameServerClose)
			{	
				m_oUnitFactory.Clear();
				m_poScene = null;
				m_poScene = new CScene(qwSceneID);
				m_poScene.Init(wMapID);

				m_oAccount.OnBeforeEnterScene(oNtfEnterSceneInfo);
				if (wMapID != 1 || m_wLastMapID != wMapID)
				{
					m_oClientCallBack.OnEnterScene(qwSceneID, wMapID);
				}
			}
			else
			{
				if (m_wLastMapID != wMapID || m_poScene.IsOnlineScene)
				{
					m_oUnitFactory.Clear();
					m_poScene = null;
					m_poScene = new CScene(qwSceneID);
					m_poScene.Init(wMapID);

					m_oAccount.OnBeforeEnterScene(oNtfEnterSceneInfo);
					m_oClientCallBack.OnEnterScene(qwSceneID, wMapID);
				}
			}
		}

		/// <summary>
		/// Applies OnEnterScene's map and game-server-close conditions to the after-enter account
		/// step and the client callback.
		/// </summary>
		public void OnAfterEnterScene(UInt64 qwSceneID, ushort wMapID, NtfEnterSceneInfo oNtfEnterSceneInfo)
		{
			if (!oNtfEnterSceneInfo.m_bIsGameServerClose)
			{
				m_oAccount.OnAfterEnterScene(oNtfEnterSceneInfo);
				if (wMapID != 1 || m_wLastMapID != wMapID)
				{
					m_oClientCallBack.OnAfterEnterScene(qwSceneID, wMapID);
				}
			}
			else
			{
				if (m_wLastMapID != wMapID || m_poScene.IsOnlineScene)
				{
					m_oAccount.OnAfterEnterScene(oNtfEnterSceneInfo);
					m_oClientCallBack.OnAfterEnterScene(qwSceneID, wMapID);
				}
			}
		}

		/// <summary>
		/// Always records wMapID as the last map for the repeat checks. Cleanup runs unless the
		/// game server closed and no callback was requested: units, scene, pending messages and
		/// unit events are cleared. The client is told unless the map is 1 or no callback is
		/// wanted.
		/// </summary>
		public void OnLeaveScene(UInt64 qwSceneID, ushort wMapID, ulong qwAccountID, bool bIsGameServerClose, bool bNeedCallBack)
		{
			CLogProcessor.Instance().LOG_INF("CCore::OnLeaveScene, qwSceneID:{0}, wMapID:{1}, qwAccountID:{2}, bIsGameServerClose:{3}, bNeedCallBack:{4}", qwSceneID, wMapID, qwAccountID, bIsGameServerClose, bNeedCallBack);
			m_wLastMapID = wMapID;

			if (!bIsGameServerClose || bNeedCallBack)
			{
				m_oUnitFactory.Clear();

				m_oAccount.OnBeforeLeaveScene();
				if (m_poScene != null)
				{
					m_poScene.UnInit();
					m_poScene = null;
				}

				MessageDispatcher.ClearMessage();
				m_oEventProcessor.ClearUnitEvent();

				if (wMapID != 1 && bNeedCallBack)
				{
					m_oClientCallBack.OnLeaveScene(qwSceneID, wMapID, qwAccountID);
				}

				m_oAccount.OnAfterLeaveScene(wMapID);
			}
		}


		public void FindGMInfo(string strFind)
		{
			FindGMInfoArg oFindGMInfoArg = new FindGMInfoArg();
			oFindGMInfoArg.m_strFind = strFind;
			this.CallRpc(224, oFindGMInfoArg);
		}

		/// <summary>
		/// Dump text and bug text share one protocol type; each method fills only its own field.
		/// </summary>
		public void UploadDump(string strDumpInfo)
		{
			PtcC2MNtf_UploadDump oPtcC2MNtf_UploadDump = new PtcC2MNtf_UploadDump();
			oPtcC2MNtf_UploadDump.m_strDumpInfo = strDumpInfo;
			SendProtocol(oPtcC2MNtf_UploadDump);
		}

		public void UploadBugInfo(string strBugInfo)
		{
			PtcC2MNtf_UploadDump oPtcC2MNtf_UploadDump = new PtcC2MNtf_UploadDump();
			oPtcC2MNtf_UploadDump.m_strBugInfo = strBugInfo;
			SendProtocol(oPtcC2MNtf_UploadDump);
		}

		public void SendGMCmd(string strMessage)
		{
			// Spaces are trimmed before the prefix check, so ' !cmd' still counts as a server-only
			// command.
			strMessage = strMessage.Trim();
			if (0 == strMessage.Length)
			{
				return;
			}

			uint dwType = 0;
			if ('!' == strMessage[0])
			{
				strMessage = strMessage.Substring(1);
				dwType = 1;
			}
			else if ('@' == strMessage[0])
			{
				strMessage = strMessage.Substring(1);
				dwType = 2;
			}

			string[] vstrCmd = strMessage.Split(' ');

			if (0 == vstrCmd.Length)
			{
				return;
			}

			if (0 == dwType)
			{
				if (null != m_oGmProcessor.GmMgr.GetGMFunc(vstrCmd[0]))
				{
					string strResCmd;
					m_oGmProcessor.Execute(this, strMessage, out strResCmd);
					if (strResCmd != String.Empty)
					{
						ClientCallBack.OnPrintDebugMessage(strResCmd);
					}
				}
				else
				{
					PtcC2MReq_GMMessage oPtcC2MReq_GMMessage = new PtcC2MReq_GMMessage();
					oPtcC2MReq_GMMessage.m_eGMMessageType = EGMMessageType.EGMMT_SERVER_DEBUG;
					oPtcC2MReq_GMMessage.m_strMessage = strMessage;
					SendProtocol(oPtcC2MReq_GMMessage);
				}
			}
			else if (1 == dwType)
			{
				PtcC2MReq_GMMessage oPtcC2MReq_GMMessage = new PtcC2MReq_GMMessage();
				oPtcC2MReq_GMMessage.m_eGMMessageType = EGMMessageType.EGMMT_SERVER_DEBUG;
				oPtcC2MReq_GMMessage.m_strMessage = strMessage;
				SendProtocol(oPtcC2MReq_GMMessage);
			}
			else
			{    
				//client
				string strResCmd;
				m_oGmProcessor.Execute(this, strMessage, out strResCmd);

				if (strResCmd != String.Empty)
				{
					ClientCallBack.OnPrintDebugMessage(strResCmd);
				}

				//server
				PtcC2MReq_GMMessage oPtcC2MReq_GMMessage = new PtcC2MReq_GMMessage();
				oPtcC2MReq_GMMessage.m_eGMMessageType = EGMMessageType.EGMMT_SERVER_DEBUG;
				oPtcC2MReq_GMMessage.m_strMessage = strMessage;
				SendProtocol(oPtcC2MReq_GMMessage);
			}
		}

		public void PrintClientNet()
		{
			m_pNetServerProcessor.Print();
		}
		/// <summary>
		/// Logs the outcome, with strReason labelled as the return message on success and as the
		/// reason on failure. It is forwarded only when a client callback is set.
		/// </summary>
		public void OnGMCmdAck(EGMMessageType eGMMessageType, string strMessage, bool bResult, string strReason)
		{
			if (bResult)
			{
				CLogProcessor.Instance().LOG_INF("Result:{0}, Type:{1}, Message:{2}, ReturnMessage:{3}", bResult, eGMMessageType, strMessage, strReason);
			}
			else
			{
				CLogProcessor.Instance().LOG_INF("Result:{0}, Type:{1}, Message:{2}, Reason:{3}", bResult, eGMMessageType, strMessage, strReason);
			}

			if (null == m_oClientCallBack)
			{
				return;
			}
			m_oClientCallBack.OnGMCmdAck(eGMMessageType, strMessage, bResult, strReason);
		}

		public string ReadFile(string strFilePath)
		{
			return m_oClientCallBack.ReadFile(strFilePath);
		}
		public bool ReadOctetsFile(string strFilePath, COctetsStream roOctetsStream)
		{
			return m_oClientCallBack.ReadOctetsFile(strFilePath, roOctetsStream);
		}

		public void HandleEvent(CEvent poEvent)
		{
			m_oClientCallBack.HandleEvent(poEvent);
		}

		public CPathmgr PathMgr
		{
			get
			{
				return m_oPathMgr;
			}
		}

		public CEventProcessor EventHandler
		{
			get
			{
				return m_oEventProcessor;
			}
		}

		/// <summary>
		/// Tick of the current frame, set by ProcessMsg and passed to the timer manager as the
		/// current time.
		/// </summary>
		public uint FrameBeginTime
		{
			get
			{
				return m_dwFrameBeginTime;
			}
		}

		public void SetFrameBeginTime(uint dwGameTickCount)
		{
			m_dwFrameBeginTime = dwGameTickCount;
		}

		public string ResourceDirPath
		{
			get
			{
				return m_strResourceDirPath;
			}
		}

		public MapCfgTable MapTableMgr
		{
			get
			{
				return m_poMapTableMgr;
			}
		}

		public RoleTable RoleTableMgr
		{
			get
			{
				return m_poRoleTableMgr;
			}
		}

		public ItemTable ItemTableMgr
		{
			get
			{
				return m_oItemTable;
			}
		}

		public ShopTable ShopTableMgr
		{
			get
			{
				return m_oShopTable;
			}
		}

		public ShopGoodsTable ShopGoodsTableMgr
		{
			get
			{
				return m_oShopGoodsTable;
			}
		}

        public SkillManager SkillManager
		{
			get
			{
                return this.m_oSkillManager;
			}
		}

        public KungfuMgr KungfuMgr
		{
			get
			{
				return this.m_oKungfuMgr;
			}
		}

		public MapCfg GetMapItem(ushort id)
		{
			return MapTableMgr.GetMap(id);
		}

		public RoleItem GetRoleItem(uint ID)
		{
			return RoleTableMgr.GetRole(ID);
		}

		/// <summary>
		/// Item bag updates are dropped when no account is logged in.
		/// </summary>
		public void UpdateItemBag(EItemType m_eItemType, ItemReqRes stItemBagRes) {
			if(m_oAccount != null) {
				m_oAccount.ItemBag.UpdateItemBag(m_eItemType, stItemBagRes);
			}	
		}

		public void OnItemBagChange(PtcG2CNtf_ItemChange stItemChangeNtf)
		{
			if (m_oAccount != null)
			{
				m_oAccount.ItemBag.OnItemBagChange(stItemChangeNtf);
			}
		}

		public void UpdateBattleDropBag(ushort wMapID, BattleDropInfo stBattleDropInfo) {
			if(m_oAccount != null) {
				m_oAccount.UpdateBattleDropBag(wMapID, stBattleDropInfo);
			}
		}

        public void ProcessChat(EChatChannel channel,
			ulong sourceID, string sourceName, ushort sourceLevel, uint sourceIconID, 
			string text, byte viplv, List<byte> voice, uint dwVoiceLen, uint time,
			bool targetOffline, 
			ulong qwTargetID, string strTargetName, uint dwTargetIconID)
        {
            this.m_pChatProcessor.RecvMessage(channel, sourceID, sourceName, sourceLevel, sourceIconID,
				text, viplv, voice, dwVoiceLen, time, 
				targetOffline, 
				qwTargetID, strTargetName, dwTargetIconID);
        }

        public void ProcessChat(EChatChannel channel, List<ChatMessageData> chatList)
        {
            this.m_pChatProcessor.RecvChatList(channel, chatList);
        }

		public BattleDropInfo GetBattleDrop(ushort wMapID) {
			if(null != m_oAccount) {
				return m_oAccount.GetBattleDropBag(wMapID);
			}			
			return null;
		}
		/// <summary>
		/// Sends the caller's millisecond timestamp as RPC 645. Like any other RPC, it is sequenced
		/// and queued unless 645 is a system protocol.
		/// </summary>
		public bool CallPingRpc(ulong qwSendTimeMS)
		{
			PingArg oCPingArg = new PingArg();
			oCPingArg.m_qwSendTimeMS = qwSendTimeMS;
			return CallRpc(645, oCPingArg);
		}

		public bool CallMsDefineRpc(ulong qwVariable1, String strVariable2)
		{
			DefineArg oCDefineArg = new DefineArg();
			oCDefineArg.m_qwVariable1 = qwVariable1;
			oCDefineArg.m_strVariable2 = strVariable2;
			return CallRpc(725, oCDefineArg);
		}


		public void UpdateEquipInfo()
		{
		}

		/// <summary>
		/// Returns false for a null unit or when Init has not created the path manager, which
		/// small-client mode never does.
		/// </summary>
		public bool StopUnitMove(CUnit pUnit, bool isUnlock = true)
		{
			if (null == pUnit)
			{
				return false;
			}
			if (null == m_oPathMgr)
			{
				return false;
			}

			m_oPathMgr.StopMove(pUnit, isUnlock);
			return true;
		}

		/// <summary>
		/// The target point and the state, cast to EMoveState, go to RequestStartMove. It fails
		/// under the same conditions as StopUnitMove.
		/// </summary>
		public bool StartUnitMove(CUnit pUnit, float pox, float poy, int state = 0)
		{
			if (null == pUnit)
			{
				return false;
			}

			if (null == m_oPathMgr)
			{
				return false;
			}

			m_oPathMgr.RequestStartMove(pUnit, pox, poy, (EMoveState)state, null, false);
			return true;
		}

		public bool CanUnitMove(CUnit pUnit)
		{
			if (null == pUnit)
			{
				return false;
			}
			return pUnit.CanMove;
		}

		public CampaignProcessor GetCampaign()
		{
			return m_poCampaign;
		}
		public WuShuangProcessor GetWuShuang()
		{
			return m_poWuShuang;
		}

		public TaoHuaProcessor GetTaoHua()
		{
			return m_pTaoHua;
		}

		public EnChouProcessor GetEnChou()
		{
			return m_poEnChou;
		}

		public YaBiaoProcessor GetYaBiao()
		{
			return m_poYaBiao;
		}

		public HeroChainProcessor GetHeroChain()
		{
			return m_pHeroChainProcessor;
		}

		public ArenaProcessor GetArena()
		{
			return m_poArena;
		}

		public ZhengBaProcessor GetZhengBa()
		{
			return m_poZhengBa;
		}

		public HundredsTowersProcessor GetHundredsTowers()
		{
			return m_poHundredsTowers;
		}

		public GuardProcessor GetGuard()
		{
			return m_pGuardProcessor;
		}

		public CUnitFactory UnitFactory
		{
			get { return m_oUnitFactory; } 
		}

		public CScene Scene
		{
			get  { return m_poScene; }
		}

		public CAccount Account
		{
			get { return m_oAccount; }			
		}

		public IAiController AiController
		{
			get{ return m_pAiController; }
		}

		public core.process.ProcessManager ProcessManager
		{
			get { return processManager; }
		}

		public CAiCfgMgr AiCfgMgr
		{
			get {  return m_pAiCfgMgr; }
		}

		public CAiConditionMgr AiConditionMgr
		{
			get {  return m_pAiConditionMgr; }
		}

		public CAiEffectMgr AiEffectMgr
		{
			get {  return m_pAiEffectMgr; }
		}

		public AttributeGrowMgr AttributeGrowMgr
		{
			get { return m_poAttributeGrowMgr; }
		}
		#endregion
		#region <<Server Behavior>>
		/// <summary>
		/// Looks up the template ID in the account's hero list, so a logged-in account is required.
		/// </summary>
		public bool HasHero(uint dwTemplateID)
		{
			if(m_oAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwTemplateID))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The handler registries live in the network processor, so these wrappers need Init to
		/// have created it.
		/// </summary>
		public void AddProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate)
		{
			m_pNetServerProcessor.AddProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
		}

		public void RemoveProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate)
		{
			m_pNetServerProcessor.RemoveProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
		}

		public List<ProtocolHandlerDelegate> GetProtocolHandlerDelegate(uint dwProtocolID)
		{
			return m_pNetServerProcessor.GetProtocolHandlerDelegate(dwProtocolID);
		}

		public void AddBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
		{
			m_pNetServerProcessor.AddBeforeSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
		}

		public void RemoveBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
		{
			m_pNetServerProcessor.RemoveBeforeSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
		}

		public List<SendProtocolHandlerDelegate> GetBeforeSendProtocolHandlerDelegate(uint dwProtocolID)
		{
			return m_pNetServerProcessor.GetBeforeSendProtocolHandlerDelegate(dwProtocolID);
		}

		public void AddAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
		{
			m_pNetServerProcessor.AddAfterSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
		}

		public void RemoveAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
		{
			m_pNetServerProcessor.RemoveAfterSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
		}

		public List<SendProtocolHandlerDelegate> GetAfterSendProtocolHandlerDelegate(uint dwProtocolID)
		{
			return m_pNetServerProcessor.GetAfterSendProtocolHandlerDelegate(dwProtocolID);
		}

		public void AddRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate)
		{
			m_pNetServerProcessor.AddRpcHandlerDelegate(dwRpcID, oRpcHandlerDelegate);
		}

		public void RemoveRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate)
		{
			m_pNetServerProcessor.RemoveRpcHandlerDelegate(dwRpcID, oRpcHandlerDelegate);
		}

		public List<RpcHandlerDelegate> GetRpcHandlerDelegate(uint dwRpcID)
		{
			return m_pNetServerProcessor.GetRpcHandlerDelegate(dwRpcID);
		}

		/// <summary>
		/// Copies the hero list's values into a new list, which is empty when no account is set.
		/// </summary>
		public List<HeroInfo> GetAllHeros()
        {
            List<HeroInfo> list = new List<HeroInfo>();
            if (null != m_oAccount)
            {
                foreach (KeyValuePair<uint, HeroInfo> kvp in m_oAccount.AccountInfo.m_oAccountSummary.m_oHeroList)
                {
                    list.Add(kvp.Value);
                }
            }
            return list;
        }

        /// <summary>
        /// Only types 1 to 3 are accepted; anything else returns an empty list. Heroes whose
        /// template has no role entry are left out. For type 2, only heroes whose
        /// RoleItem.nHeroType equals (EHeroType)2 are kept.
        /// </summary>
        public List<HeroInfo> GetHerosByType(Int32 nHeroType)
        {
            List<HeroInfo> list = new List<HeroInfo>();

            if (nHeroType <= 0 || nHeroType >= 4)
            {
                return list;
            }

            EHeroType eHeroType = (EHeroType)nHeroType;
            if (null != m_oAccount)
            {
                foreach (KeyValuePair<uint, HeroInfo> kvp in m_oAccount.AccountInfo.m_oAccountSummary.m_oHeroList)
                {
                    uint dwTemplateId = kvp.Value.m_dwTemplateID;
                    RoleItem itemRole = this.RoleTableMgr.GetRole(dwTemplateId);
                    if (itemRole != null && itemRole.nHeroType == eHeroType)
                    {
                        list.Add(kvp.Value);
                    }
                }
            }
            return list;
        }

		/// <summary>
		/// Returns the processor's template object for a protocol ID, or null before Init. The
		/// acknowledgment methods get templates 9 and 10 here and cast them to their protocol
		/// types.
		/// </summary>
		public CData GetSendProtocolTemplate(uint dwProtocolID)
		{
			if (null == m_pNetServerProcessor)
			{
				return null;
			}

			return m_pNetServerProcessor.GetProtocolInfoMgr().GetSendProtocolTemplate(dwProtocolID);
		}




		/// <summary>
		/// The auto-play state is stored per map type, so the current value depends on the current
		/// scene's map type. Without a scene it is EAPS_NOAI.
		/// </summary>
		public EAutoPlayState GetCurAiState()
		{
			if (Scene == null)
			{
				return EAutoPlayState.EAPS_NOAI;
			}
			return GetAiState(Scene.MapCfg.MapType);
		}
		public void SetCurAiState(EAutoPlayState eaps)
		{
			if (Scene == null)
			{
				return;
			}
			SetAiState(Scene.MapCfg.MapType, eaps, Account.CurHero, true);
		}
		/// <summary>
		/// Reads the stored byte for the map type; a map type never set reports EAPS_NOAI.
		/// </summary>
		public EAutoPlayState GetAiState(EMapType ems)
		{	
			if (Account.AccountInfo.m_oAccountMainData.m_oMapAiState.ContainsKey(ems))
			{
				return (EAutoPlayState)Account.AccountInfo.m_oAccountMainData.m_oMapAiState[ems];
			}
			return EAutoPlayState.EAPS_NOAI;
		}
		/// <summary>
		/// Stores the auto-play state for a map type in the account data, and also tells the server
		/// for online arena and guild boss maps. Without force, only the account's own current hero
		/// may change the stored state.
		/// </summary>
		public void SetAiState(EMapType ems, EAutoPlayState eaps, CUnit pUnit, bool force = false)
		{
			if (force)
			{
                if (ems == EMapType.EMT_ONLINE_ARENA || ems == EMapType.EMT_GUILD_BOSS)
				{
					PtcC2GReq_UpdateAiState oPtcC2GReq_UpdateAiState = new PtcC2GReq_UpdateAiState();
					oPtcC2GReq_UpdateAiState.m_eMapType = ems;
					oPtcC2GReq_UpdateAiState.m_btAiState = (byte)eaps;
					SendProtocol(oPtcC2GReq_UpdateAiState);
				}
				Account.AccountInfo.m_oAccountMainData.m_oMapAiState[ems] = (byte)eaps;
			}
			else
			{ 
				// A null unit is rejected by this check.
				if (pUnit == null || pUnit.AccountID != Account.GetAccountID())
				{
					return;
				}
				if (Account.CurHero == null)
				{
					return;
				}
				if (pUnit.UnitID != Account.CurHero.UnitID)
				{
					return;
				}
                if (ems == EMapType.EMT_ONLINE_ARENA || ems == EMapType.EMT_GUILD_BOSS)
				{
					PtcC2GReq_UpdateAiState oPtcC2GReq_UpdateAiState = new PtcC2GReq_UpdateAiState();
					oPtcC2GReq_UpdateAiState.m_eMapType = ems;
					oPtcC2GReq_UpdateAiState.m_btAiState = (byte)eaps;
					SendProtocol(oPtcC2GReq_UpdateAiState);
				}
				Account.AccountInfo.m_oAccountMainData.m_oMapAiState[ems] = (byte)eaps;
			}
		}
		#endregion
		#region ///Lua
		/// <summary>
		/// Every Lua protocol handler goes through this one delegate. It looks up the handle at
		/// call time, so re-registering an ID swaps the Lua function without touching the
		/// processor's delegate list.
		/// </summary>
		private void ProtocolLuaCallback(uint dwProtocolID, object oProtocol, object oExtendProtocol)
		{
			object handle = GetLuaProtocolHandler(dwProtocolID);
			if (null != handle)
			{
				m_oClientCallBack.CallLuaFunctionByHandle(handle, dwProtocolID, oProtocol, oExtendProtocol);
			}
		}

		private void BeforeSendProtocolLuaCallback(uint dwProtocolID, object oProtocol)
		{
			object handle = GetLuaBeforeSendProtocolHandler(dwProtocolID);
			if (null != handle)
			{
				m_oClientCallBack.CallLuaFunctionByHandle(handle, dwProtocolID, oProtocol);
			}
		}

		private void AfterSendProtocolLuaCallback(uint dwProtocolID, object oProtocol)
		{
			object handle = GetLuaAfterSendProtocolHandler(dwProtocolID);
			if (null != handle)
			{
				m_oClientCallBack.CallLuaFunctionByHandle(handle, dwProtocolID, oProtocol);
			}
		}

		private void RpcLuaCallback(uint rpcID, object oArg, object oRes, object oExtendRes)
		{
			object handle = GetLuaRpcHandler(rpcID);
			if (null != handle)
			{
				m_oClientCallBack.CallLuaFunctionByHandle(handle, rpcID, oArg, oRes, oExtendRes);
			}
		}

		/// <summary>
		/// Each map goes from ID to Lua handle. A key is present exactly while the matching CCore
		/// callback is registered with the processor for that ID.
		/// </summary>
		private Dictionary<uint, object>  m_luaProtocolHandler = new Dictionary<uint, object>();
		private Dictionary<uint, object>  m_luaBeforeSendProtocolHandler = new Dictionary<uint, object>();
		private Dictionary<uint, object>  m_luaAfterSendProtocolHandler = new Dictionary<uint, object>();
		private Dictionary<uint, object>  m_luaRpcHandler = new Dictionary<uint, object>();
		
		/// <summary>
		/// The first registration for an ID adds the delegate; later ones only replace the handle.
		/// So these methods give the processor at most one Lua delegate per ID.
		/// </summary>
		public void RegisterLuaBeforeSendProtocolHandler(uint id, object luaHandler)
		{
			if (!m_luaBeforeSendProtocolHandler.ContainsKey(id))
			{
				m_luaBeforeSendProtocolHandler.Add(id, null);
				AddBeforeSendProtocolHandlerDelegate(id, BeforeSendProtocolLuaCallback);
			}
			m_luaBeforeSendProtocolHandler[id] = luaHandler;
		}

		/// <summary>
		/// Removal drops both the handle and the delegate; an unknown ID does nothing.
		/// </summary>
		public void RemoveBeforeSendLuaProtocolHandler(uint id)
		{
			if (m_luaBeforeSendProtocolHandler.ContainsKey(id))
			{
				m_luaBeforeSendProtocolHandler.Remove(id);
				RemoveBeforeSendProtocolHandlerDelegate(id, BeforeSendProtocolLuaCallback);
			}
		}

		public object GetLuaBeforeSendProtocolHandler(uint id)
		{
			if (!m_luaBeforeSendProtocolHandler.ContainsKey(id))
			{
				return null;
			}
			return m_luaBeforeSendProtocolHandler[id];
		}

		public void RegisterLuaAfterSendProtocolHandler(uint id, object luaHandler)
		{
			if (!m_luaAfterSendProtocolHandler.ContainsKey(id))
			{
				m_luaAfterSendProtocolHandler.Add(id, null);
				AddAfterSendProtocolHandlerDelegate(id, AfterSendProtocolLuaCallback);
			}
			m_luaAfterSendProtocolHandler[id] = luaHandler;
		}

		public void RemoveAfterSendLuaProtocolHandler(uint id)
		{
			if (m_luaAfterSendProtocolHandler.ContainsKey(id))
			{
				m_luaAfterSendProtocolHandler.Remove(id);
				RemoveAfterSendProtocolHandlerDelegate(id, AfterSendProtocolLuaCallback);
			}
		}

		public object GetLuaAfterSendProtocolHandler(uint id)
		{
			if (!m_luaAfterSendProtocolHandler.ContainsKey(id))
			{
				return null;
			}
			return m_luaAfterSendProtocolHandler[id];
		}

		/// <summary>
		/// Same register-once pattern as the send registries, applied to received protocols.
		/// </summary>
		public void RegisterLuaProtocolHandler(uint id, object luaHandler)
		{
			if (!m_luaProtocolHandler.ContainsKey(id))
			{
				m_luaProtocolHandler.Add(id, null);
				AddProtocolHandlerDelegate(id, ProtocolLuaCallback);
			}
			m_luaProtocolHandler[id] = luaHandler;
		}

		public void RemoveLuaProtocolHandler(uint id)
		{
			if (m_luaProtocolHandler.ContainsKey(id))
			{
				m_luaProtocolHandler.Remove(id);
				RemoveProtocolHandlerDelegate(id, ProtocolLuaCallback);
			}
		}

		public object GetLuaProtocolHandler(uint id)
		{
			if (!m_luaProtocolHandler.ContainsKey(id))
			{
				return null;
			}
			return m_luaProtocolHandler[id];
		}

		/// <summary>
		/// Same pattern for RPC replies, whose callback also passes the argument and result
		/// objects.
		/// </summary>
		public void RegisterLuaRpcHandler(uint id, object luaHandler)
		{
			if (!m_luaRpcHandler.ContainsKey(id))
			{
				m_luaRpcHandler.Add(id, null);
				AddRpcHandlerDelegate(id, RpcLuaCallback);
			}
			m_luaRpcHandler[id] = luaHandler;
		}

		public void RemoveLuaRpcHandler(uint id)
		{
			if (m_luaRpcHandler.ContainsKey(id))
			{
				m_luaRpcHandler.Remove(id);
				RemoveRpcHandlerDelegate(id, RpcLuaCallback);
			}
		}

		public object GetLuaRpcHandler(uint id)
		{
			if (!m_luaRpcHandler.ContainsKey(id))
			{
				return null;
			}
			return m_luaRpcHandler[id];
		}
		#endregion

		#region <<OtherModule>>

		public CChapterMgr ChapterMgr
		{
			get { return m_oChapterMgr; }
		}

		/// <summary>
		/// Setting this redirects every client notification and Lua call that the core makes.
		/// </summary>
		public ICoreCallBack ClientCallBack
		{
			get { return m_oClientCallBack; }
			set { m_oClientCallBack = value; }
		}

		/// <summary>
		/// Created only by the full-client Init, so it is null in small-client mode.
		/// </summary>
		public core.message.Dispatcher MessageDispatcher { get; private set; }

        public core.skill.CoolDownManager CoolDownManager { get; private set; }

		public BuffManager BuffManager { get; private set; }

		public FightingGradeMgr FightingGradeMgr { get; private set; }

		public CTableMgr TableMgr
		{
			get { return m_oTableMgr; }
		}

		public RewardStarConditionMgr RewardStarConditionMgr
		{
			get {  return m_oRewardStarConditionMgr; }
		}

		public CGmProcessor GmProcessor
		{
			get { return m_oGmProcessor; }
		}

		public core.chat.ChatProcessor ChatProcessor
		{
			get { return m_pChatProcessor; }
		}

		public CRelationMgr RelationMgr
			{
			get { return m_oRelationMgr; }
			}

		public CRelationProcessor RelationProcessor
		{
			get { return m_oRelationProcessor; }
		}

		public FriendProcessor FriendProcessor
		{
			get { return m_pFriendProcessor; }
		}

		public GuildProcessor GuildProcessor
		{
			get { return m_pGuildProcessor; }
		}

		public GuardProcessor GuardProcessor
		{
			get { return m_pGuardProcessor; }
		}

		public CServerCfgMgr ServerCfgMgr
		{
			get { return m_oServerCfgMgr; }
		}
		public DianJinProcessor DianJinProcessor
		{
			get { return m_pDianJinProcessor; }
		}

		public NoticeProcessor NoticeProcessor
		{
			get { return m_pNoticeProcessor; }
		}

		public CPlayerAiTimer PlayerAiTimer
		{
			get { return m_pPlayerAiTimer; }
		}

		public CSecTime StartServerTime
		{
			get { return m_oStartServerTime; }
		}

        public CTianTiProcessor TianTiProcessor
        {
            get { return m_pTianTiProcessor; }
            }

		public LuaMgr LuaMgr
        {
			get { return m_oLuaMgr; }
			set { m_oLuaMgr = value; }
        }
            
        public NewMeridianTable NewMeridianTableMgr
        {
            get {  return newMeridianTable; }            
        }

        public NewEnchantTable NewEnchantTableMgr
        {
            get { return newEnchantTable; }            
        }

        public QingyuanBeRestrictedTable QingyuanBeRestrictedTableMgr
        {
            get { return qingyuanBeRestrictedTable;  }            
        }

		/// <summary>
		/// Used as the token for the session logins in StartCrossServer and ReturnLocalServer.
		/// </summary>
		public string CrossSessionKey
		{
			get
			{
				return m_strCrossSessionKey;
			}
			set
			{
				m_strCrossSessionKey = value;
			}
		}

		public INetServerProcessor NetServerProcessor
		{
			get
			{
				return m_pNetServerProcessor;
			}
		}

		/// <summary>
		/// UInt16.MaxValue while not connected to any zone.
		/// </summary>
		public ushort ZoneID
		{
			get
			{
				return m_wZoneID;
			}
		}
		#endregion

		/// <summary>
		/// Static, so every CCore shares one key, and each constructor call overwrites it.
		/// </summary>
		public static string sm_strEncryptKey;
		#region <<common Methods>>
		public System.Random rd = new System.Random();
        #endregion

		#region <<Member>>

		private ICoreCallBack m_oClientCallBack;

		/// <summary>
		/// IP to port of attempts not yet confirmed by a connect. It is passed to address selection
		/// and cleared by the filter timer.
		/// </summary>
		private SortedDictionary<String, ushort> m_oMapAddressFilter = new SortedDictionary<String, ushort>();
		/// <summary>
		/// Link ID to the address it was opened to. Added when SessionConnect returns a link,
		/// removed on close.
		/// </summary>
		private SortedDictionary<uint, CAddressInfo> m_oMapAddressInfo = new SortedDictionary<uint, CAddressInfo>();
		private CConnectTimer m_pConnectTimer = new CConnectTimer();
		public uint m_dwReqAccountBriefInfoListTimerInterval = 10000; //10秒
		private CReqAccountBriefInfoListTimer m_pReqAccountBriefInfoListTimer = new CReqAccountBriefInfoListTimer();
		private CAccount m_oAccount;

		private String m_strResourceDirPath = String.Empty;
		/// <summary>
		/// Passed to SessionConnect as the timeout. _SessionConnectServer adds 3000 to it for the
		/// retry interval.
		/// </summary>
		public uint m_dwTimeOutSecond = 6000;
		/// <summary>
		/// Count argument of the connect retry timer.
		/// </summary>
		public uint m_dwReConnectServerCount = 3;

		/// <summary>
		/// Sent but unacknowledged non-system protocols and RPCs, in ascending sequence order.
		/// OnProcessPtcAckRecvSeq trims it from the front and _OnConnectForSendProtocol resends
		/// what remains.
		/// </summary>
		private LinkedList<CWaitProtocol> m_oVecWaitProtocol = new LinkedList<CWaitProtocol>();
		private CAckSendDataTimer m_oAckSendDataTimer = new CAckSendDataTimer();

		#endregion

			#region <<Client detainment>>
		public uint m_dwAckSendDataTimerInterval = 150000; //150秒
		/// <summary>
		/// Queue-size multiple at which a send triggers an acknowledgment request.
		/// </summary>
		public uint m_dwSendReqPtcRecvCount = 150;
		/// <summary>
		/// Minimum queue size for OnAckSendDataTimer to actually send the request.
		/// </summary>
		public uint m_dwOnTimerSendReqPtcRecvCount = 150;

		public uint m_dwLongPtcWaitReplyTimerInterval = 8000; //8秒
		public uint m_dwAddressFilterTimerInterval = 30000; //30s;
		#endregion

			#region <<Sequence>>
		private CSecTime m_oStartServerTime;

		private string m_strCrossSessionKey;

		/// <summary>
		/// True from ReturnLocalServer until OnEnterScene.
		/// </summary>
		private bool m_bReturnLocalServerProcessing = false;
		private CCrossProcessingTimer m_pCrossProcessingTimer = null;
		/// <summary>
		/// Set by StartCrossServer and cleared by ReturnLocalServer. It decides whether a lost
		/// session starts a return to the local server.
		/// </summary>
		private bool m_bIsCross;

		#endregion

		#region <<Client Framework>>
		private CTimerMgr m_pTimerMgr;

		private bool m_bSmallClient;

		private INetServerProcessor m_pNetServerProcessor;
		/// <summary>
		/// Current link ID, 0 when none. Most network handlers act only when their link ID matches
		/// it.
		/// </summary>
		private uint m_dwTcpLinkID;

		private uint m_dwIP;
		private ushort m_wPort;

		private string m_strPlatform;
		private string m_strMac;
		private ushort m_wOs;

		private ulong m_qwSessionID;
		#endregion

			#region <<Information>>
		private CEventProcessor m_oEventProcessor;
		private CPathmgr m_oPathMgr;
		private uint m_dwFrameBeginTime;
		private CScene m_poScene;
		/// <summary>
		/// UInt16.MaxValue until a scene is first left. It drives the repeat-map checks on entering
		/// a scene.
		/// </summary>
		private ushort m_wLastMapID = UInt16.MaxValue;

		/// <summary>
		/// Created here and initialised in Init2, while Init2 creates the other tables itself.
		/// </summary>
		private ItemTable m_oItemTable = new ItemTable();
		private MapCfgTable m_poMapTableMgr;
		private RoleTable m_poRoleTableMgr;
        private core.common.skill.SkillManager m_oSkillManager;

        private ShopTable m_oShopTable = new ShopTable();
        private ShopGoodsTable m_oShopGoodsTable = new ShopGoodsTable();

		private RewardStarConditionMgr m_oRewardStarConditionMgr = new RewardStarConditionMgr();

		private CampaignProcessor m_poCampaign;

		private WuShuangProcessor m_poWuShuang;

		private EnChouProcessor m_poEnChou;

		private TaoHuaProcessor m_pTaoHua;

		private ArenaProcessor m_poArena;

		private ZhengBaProcessor m_poZhengBa;

        private YaBiaoProcessor m_poYaBiao;
        private CChapterMgr m_oChapterMgr;

		private HundredsTowersProcessor m_poHundredsTowers ;

		private HeroChainProcessor m_pHeroChainProcessor;

		private CUnitFactory m_oUnitFactory;
		private IAiController m_pAiController;

		private CGmProcessor m_oGmProcessor;

		private AttributeGrowMgr m_poAttributeGrowMgr;
		private core.process.ProcessManager processManager;
		private CAiCfgMgr m_pAiCfgMgr;
		private CAiEffectMgr m_pAiEffectMgr;
		private CAiConditionMgr m_pAiConditionMgr;

        private KungfuMgr m_oKungfuMgr;

		private CTableMgr m_oTableMgr;

        private core.chat.ChatProcessor m_pChatProcessor;

		private CRelationMgr m_oRelationMgr;
		private CRelationProcessor m_oRelationProcessor = new CRelationProcessor();

		private core.friend.FriendProcessor m_pFriendProcessor;

		private core.guild.GuildProcessor m_pGuildProcessor;
		private core.guild.GuardProcessor m_pGuardProcessor;

		private CAddressFilterTimer m_oAddressFilterTimer;
		#endregion

			#region <<Cache>>
		private CServerCfgMgr m_oServerCfgMgr = new CServerCfgMgr();

		private ushort m_wZoneID;

		/// <summary>
		/// Next sequence for a queued send; restarts at 1 for each new link.
		/// </summary>
		private uint m_dwNextSendProtocolSeq;
		/// <summary>
		/// Highest in-order sequence accepted from the server; reset to 0 for each new link.
		/// </summary>
		private uint m_dwHasRecvMaxProtocolSeq;

		private List<AccountBriefInfo> m_oVecAccountBriefInfo;

		/// <summary>
		/// Created in Init and reused. Each send sets them; OnRecvPtc and OnSessionClose kill them.
		/// </summary>
		private CCorePtcWaitReplyTimer m_pPtcWaitReplyTimer;
		private CCoreLongPtcWaitReplyTimer m_pLongPtcWaitReplyTimer;

		private DianJinProcessor m_pDianJinProcessor;

		private NoticeProcessor m_pNoticeProcessor;

		private CPlayerAiTimer m_pPlayerAiTimer;
        private CTianTiProcessor m_pTianTiProcessor;
		#endregion
			#region <<Debug>>
		private int m_nLastCount = 0;
		public uint m_dwLastLockUnitID = 0u;
		public bool m_bIsDebug = false;
#endregion


		#region <<luaMgr>>
		private LuaMgr m_oLuaMgr;
		#endregion

        #region <<Resource Tables>>
        private NewMeridianTable newMeridianTable;
        private NewEnchantTable newEnchantTable;
        private QingyuanBeRestrictedTable qingyuanBeRestrictedTable;
        #endregion
}

}
