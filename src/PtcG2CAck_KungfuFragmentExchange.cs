/*
 * Defines a reply message whose only payload is a result code, which defaults to success. Clone
 * makes a copy by writing this instance into a fresh stream and reading that stream into a new
 * instance from CreateData, so Marshal and UnMarshal must stay symmetric.
 */
using System;

using OBBENOR;

using core.unit;

using GameCore;

public class PtcG2CAck_KungfuFragmentExchange : CProtocol
	{
		public const UInt32 PROTOCOL_TYPE = 528;

		public ECliRetCode m_eErrCode;

		public PtcG2CAck_KungfuFragmentExchange()
			: base(PROTOCOL_TYPE)
		{
			m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		}

		public override void Clear()
		{
			m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		}

		public override bool IsCanCache()
		{
			return true;
		}

		public override CData CreateData()
		{
			return (CData)(new PtcG2CAck_KungfuFragmentExchange());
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

			// This one field is the whole payload; any field added here needs a matching read at
			// the same position in UnMarshal.
			stream_cast.Marshal(this.m_eErrCode);

			return (IOctetsStream)stream_cast;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream stream_cast = (COctetsStream)os;

			stream_cast.UnMarshal(ref m_eErrCode);

			return (IOctetsStream)stream_cast;
		}

		public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
		{
			CCore pCore = (CCore)pNetworkCallBack;
		}
	}
