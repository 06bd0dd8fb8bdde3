/*
 * Receives the account's current kungfu exchange value from the server and stores it in the
 * account's main data.
 */
using System;

using OBBENOR;

using core.unit;

using GameCore;

public class PtcG2CNtf_UpdateKungfuExchangeValue : CProtocol
	{
		public const UInt32 PROTOCOL_TYPE = 762;

		public UInt32 m_dwKungfuExchangeValue;

		public PtcG2CNtf_UpdateKungfuExchangeValue()
			: base(PROTOCOL_TYPE)
		{
			m_dwKungfuExchangeValue = 0;
		}

		public override void Clear()
		{
			m_dwKungfuExchangeValue = 0;
		}

		public override bool IsCanCache()
		{
			return true;
		}
		
		public override CData CreateData()
		{
			return (CData)(new PtcG2CNtf_UpdateKungfuExchangeValue());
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

			// This single UInt32 is the whole payload; UnMarshal reads it back with ref into the
			// same field.
			stream_cast.Marshal(this.m_dwKungfuExchangeValue);

			return (IOctetsStream)stream_cast;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream stream_cast = (COctetsStream)os;

			stream_cast.UnMarshal(ref m_dwKungfuExchangeValue);

			return (IOctetsStream)stream_cast;
		}

		public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
		{
			CCore pCore = (CCore)pNetworkCallBack;

			// This is a plain assignment, not an addition: a message carrying 0 sets the value to
			// 0, and a repeated message changes nothing further.
			pCore.Account.AccountInfo.m_oAccountMainData.m_dwKungfuExchangeValue = this.m_dwKungfuExchangeValue;
		}
	}
