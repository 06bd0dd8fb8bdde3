using System;
using System.Collections.Generic;
using System.Text;
using GameCore;
using OBBENOR;
using core.message;

namespace core.chat
{
	/// <summary>
	/// One chat line as the client keeps it: who said it, to whom, the text and the voice clip.
	/// History entries (ChatMessageData) carry no voice and no offline flag.
	/// </summary>
	public class ChatMessage
	{
		public EChatChannel Channel;
		public ulong SourceID;
		public string SourceName = string.Empty;
		public ushort SourceLevel;
		public byte SourceVipLevel;
		public uint SourceIconID;
		public ulong TargetID;
		public string TargetName = string.Empty;
		public uint TargetIconID;
		public bool TargetOffline;
		public string Text = string.Empty;
		public List<byte> Voice = new List<byte>();
		public uint VoiceLength;
		public uint Time;
	}

	/// <summary>
	/// 聊天: keeps the received messages per channel, sends chat lines, and keeps the account's
	/// channel block settings, which the server owns (block requests go out as RPCs and the reply
	/// carries the whole new setting).
	/// </summary>
	public class ChatProcessor
	{
		private CCore m_pCore;
		private List<ChatMessage>[] m_aChannelMessages = new List<ChatMessage>[(int)EChatChannel.CC_TOTAL];

		public ChatProcessor(CCore pCore)
		{
			m_pCore = pCore;
		}

		public bool Init()
		{
			for (int i = 0; i < m_aChannelMessages.Length; ++i)
			{
				m_aChannelMessages[i] = new List<ChatMessage>();
			}
			return true;
		}

		/// <summary>
		/// The messages kept for a channel, oldest first; an unknown channel gives an empty list.
		/// </summary>
		public List<ChatMessage> GetMessages(int nChannel)
		{
			if (nChannel < 0 || nChannel >= m_aChannelMessages.Length)
			{
				return new List<ChatMessage>();
			}
			return m_aChannelMessages[nChannel];
		}

		/// <summary>
		/// Sends one chat line. The target is only meaningful on the private channel; oVoice may be
		/// null for a text-only line.
		/// </summary>
		public void SendMessage(int nChannel, string strText, List<byte> oVoice, ulong qwTargetID, int nVoiceLength)
		{
			PtcC2MReq_Chat oPtc = new PtcC2MReq_Chat();
			oPtc.m_eChannel = (EChatChannel)nChannel;
			oPtc.m_strText = strText;
			if (oVoice != null)
			{
				oPtc.m_oVoice.AddRange(oVoice);
			}
			oPtc.m_dwVoiceLength = (uint)nVoiceLength;
			oPtc.m_qwTargetID = qwTargetID;
			m_pCore.SendProtocol(oPtc);
		}

		public void RecvMessage(EChatChannel eChannel,
			ulong qwSourceID, string strSourceName, ushort wSourceLevel, uint dwSourceIconID,
			string strText, byte btVipLevel, List<byte> oVoice, uint dwVoiceLength, uint dwTime,
			bool bTargetOffline,
			ulong qwTargetID, string strTargetName, uint dwTargetIconID)
		{
			ChatMessage oMsg = new ChatMessage();
			oMsg.Channel = eChannel;
			oMsg.SourceID = qwSourceID;
			oMsg.SourceName = strSourceName;
			oMsg.SourceLevel = wSourceLevel;
			oMsg.SourceVipLevel = btVipLevel;
			oMsg.SourceIconID = dwSourceIconID;
			oMsg.TargetID = qwTargetID;
			oMsg.TargetName = strTargetName;
			oMsg.TargetIconID = dwTargetIconID;
			oMsg.TargetOffline = bTargetOffline;
			oMsg.Text = strText;
			if (oVoice != null)
			{
				// The protocol object is reused, so the clip is copied.
				oMsg.Voice.AddRange(oVoice);
			}
			oMsg.VoiceLength = dwVoiceLength;
			oMsg.Time = dwTime;

			if ((int)eChannel < 0 || (int)eChannel >= m_aChannelMessages.Length)
			{
				CLogProcessor.Instance().LOG_WRN("ChatProcessor::RecvMessage, unknown channel:{0}", eChannel);
				return;
			}
			m_aChannelMessages[(int)eChannel].Add(oMsg);
			m_pCore.EventHandler.PostEvent(new CChatMsgComingEvent(eChannel, oMsg));
		}

		/// <summary>
		/// A channel's history as the server sends it: it replaces what the channel held.
		/// </summary>
		public void RecvChatList(EChatChannel eChannel, List<ChatMessageData> oChatList)
		{
			if ((int)eChannel < 0 || (int)eChannel >= m_aChannelMessages.Length)
			{
				CLogProcessor.Instance().LOG_WRN("ChatProcessor::RecvChatList, unknown channel:{0}", eChannel);
				return;
			}
			List<ChatMessage> oList = m_aChannelMessages[(int)eChannel];
			oList.Clear();
			for (int i = 0; i < oChatList.Count; ++i)
			{
				ChatMessageData oData = oChatList[i];
				ChatMessage oMsg = new ChatMessage();
				oMsg.Channel = eChannel;
				oMsg.SourceID = oData.m_qwSourceID;
				oMsg.SourceName = oData.m_strSourceName;
				oMsg.SourceLevel = oData.m_wSourceLevel;
				oMsg.SourceVipLevel = oData.m_btSourceVipLevel;
				oMsg.SourceIconID = oData.m_dwSourceIconID;
				oMsg.TargetID = oData.m_qwTargetID;
				oMsg.TargetName = oData.m_strTargetName;
				oMsg.TargetIconID = oData.m_dwTargetIconID;
				oMsg.Text = oData.m_strText;
				oMsg.Time = oData.m_dwTime;
				oList.Add(oMsg);
			}
		}

		/// <summary>
		/// Asks the server to block or unblock a channel's text; the reply comes back through
		/// UpdateChannelBlockInfo.
		/// </summary>
		public void BlockChannel(int nChannel, bool bBlock)
		{
			BlockChannelArg oArg = new BlockChannelArg();
			oArg.m_eChannel = (EChatChannel)nChannel;
			oArg.m_bBlock = bBlock;
			m_pCore.CallRpc(RpcC2MReq_BlockChannel.PROTOCOL_TYPE, oArg);
		}

		/// <summary>
		/// The account's block settings, or null before login.
		/// </summary>
		public ChannelBlockInfo GetChannelBlockInfo()
		{
			if (m_pCore.Account == null || m_pCore.Account.AccountInfo == null)
			{
				return null;
			}
			return m_pCore.Account.AccountInfo.m_oAccountMainData.m_oChatChannelBlockInfo;
		}

		public void UpdateChannelBlockInfo(ChannelBlockInfo oInfo)
		{
			if (m_pCore.Account == null || m_pCore.Account.AccountInfo == null)
			{
				return;
			}
			m_pCore.Account.AccountInfo.m_oAccountMainData.m_oChatChannelBlockInfo = oInfo;
			m_pCore.MessageDispatcher.PostMessage(new CliRetCodeMessage(MessageType.ChannelBlockInfoUpdate, ECliRetCode.ECRC_SUCCESS));
		}
	}

	/// <summary>
	/// A line of text an AI script shows as a tip.
	/// </summary>
	public class AiTextMessage : Message
	{
		public AiTextMessage(string strText)
			: base(MessageType.AiText)
		{
			Text = strText;
		}

		public string Text { get; private set; }
	}
}
