/*
 * Applies a batch of hero records from the server, keyed by UInt32 hero ID. Process hands each
 * HeroInfo to the account and then refreshes the notice for that hero's key.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

using core.unit;

using GameCore;

public class PtcG2CNtf_UpdateHeroList : CProtocol
	{
		public const UInt32 PROTOCOL_TYPE = 633;

		public SortedDictionary<UInt32, HeroInfo> m_oHeroList;

		public PtcG2CNtf_UpdateHeroList()
			: base(PROTOCOL_TYPE)
		{
			m_oHeroList = new SortedDictionary<UInt32,HeroInfo>();
		}

		public override void Clear()
		{
			m_oHeroList.Clear();
		}

		public override CData CreateData()
		{
			return (CData)(new PtcG2CNtf_UpdateHeroList());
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

			stream_cast.Marshal(this.m_oHeroList);

			return (IOctetsStream)stream_cast;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream stream_cast = (COctetsStream)os;

			stream_cast.UnMarshal(m_oHeroList);

			return (IOctetsStream)stream_cast;
		}

		public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
		{
			CCore pCore = (CCore)pNetworkCallBack;

			// SortedDictionary enumerates keys in ascending order, so heroes are updated from the
			// lowest ID upward. Each hero's notice is refreshed right after its own record, not
			// after the whole batch.
			foreach (var kvp in m_oHeroList)
			{
			    pCore.Account.UpdateHeroInfo(kvp.Value);
                pCore.NoticeProcessor.UpdateHeroNotice(kvp.Key);
			}
		}
	}
