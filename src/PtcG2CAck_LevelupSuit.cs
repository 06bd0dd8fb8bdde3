/*
 * Carries the result of levelling up a hero's suit: a result code, a hero ID and a 16-bit suit ID,
 * serialized in that order. On success, Process stores the suit ID on the hero through HeroDevelop
 * and then refreshes that hero's suit notice.
 */
using System;

using OBBENOR;

using core.unit;

using GameCore;

public class PtcG2CAck_LevelupSuit : CProtocol
	{
		public const UInt32 PROTOCOL_TYPE = 730;

		public ECliRetCode m_eErrCode;
		public UInt32 m_dwHeroID;
		public UInt16 m_wSuitID;

		public PtcG2CAck_LevelupSuit()
			: base(PROTOCOL_TYPE)
		{
			m_eErrCode = ECliRetCode.ECRC_SUCCESS;
			m_dwHeroID = 0;
			m_wSuitID = 0;
		}

		public override void Clear()
		{
			m_eErrCode = ECliRetCode.ECRC_SUCCESS;
			m_dwHeroID = 0;
			m_wSuitID = 0;
		}

		/// <summary>
		/// Returns true to the base class's caching query, like the other cached messages here;
		/// classes without this override keep the base answer.
		/// </summary>
		public override bool IsCanCache()
		{
			return true;
		}

		public override CData CreateData()
		{
			return (CData)(new PtcG2CAck_LevelupSuit());
		}

		public override CData Clone()
		{
			COctetsStream sDstOS = new COctetsStream();
			CData Instance = CreateData();

			sDstOS.Marshal((CData)this);
			sDstOS.UnMarshal((CData)Instance);

			return Instance;
		}

		public override IOctetsStream Marshal(IOctetsStream os)
		{
			COctetsStream stream_cast = (COctetsStream)os;

			stream_cast.Marshal(this.m_eErrCode);
			stream_cast.Marshal(this.m_dwHeroID);
			stream_cast.Marshal(this.m_wSuitID);

			return (IOctetsStream)stream_cast;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream stream_cast = (COctetsStream)os;

			stream_cast.UnMarshal(ref m_eErrCode);
			stream_cast.UnMarshal(ref m_dwHeroID);
			stream_cast.UnMarshal(ref m_wSuitID);

			return (IOctetsStream)stream_cast;
		}

		public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
		{
			CCore pCore = (CCore)pNetworkCallBack;

			// A non-success code skips both updates, so the client keeps its old suit ID.
			if (m_eErrCode == ECliRetCode.ECRC_SUCCESS)
			{
				pCore.Account.HeroDevelop.UpdateSuitID(m_dwHeroID, m_wSuitID);
				pCore.NoticeProcessor.UpdateSuitNotice(m_dwHeroID);
			}
		}
	}
