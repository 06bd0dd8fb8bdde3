/*
 * Passes a list of hero level entries from the server to HeroDevelop.UpdateHeroLevel. The list is
 * the only payload, so Marshal and UnMarshal each handle a single field.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

using core.unit;

using GameCore;

public class PtcG2CNtf_UpdateHeroLevel : CProtocol
	{
		public const UInt32 PROTOCOL_TYPE = 165;

		public List<HeroLevelInfo> m_oHeroLevel;

		public PtcG2CNtf_UpdateHeroLevel()
			: base(PROTOCOL_TYPE)
		{
			m_oHeroLevel = new List<HeroLevelInfo>();
		}

		public override void Clear()
		{
			m_oHeroLevel.Clear();
		}

		public override CData CreateData()
		{
			return (CData)(new PtcG2CNtf_UpdateHeroLevel());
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

			stream_cast.Marshal(this.m_oHeroLevel);

			return (IOctetsStream)stream_cast;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream stream_cast = (COctetsStream)os;

			// The list is passed without ref and filled in place, so the instance keeps the list
			// its constructor created.
			stream_cast.UnMarshal(m_oHeroLevel);

			return (IOctetsStream)stream_cast;
		}

		public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
		{
			CCore pCore = (CCore)pNetworkCallBack;

			// The whole list goes over in one call, so an empty list still reaches
			// UpdateHeroLevel.
			pCore.GetAccount().HeroDevelop.UpdateHeroLevel(m_oHeroLevel);
		}
	}
