/*
 * Carries the result of learning yoke skills: a result code, a hero ID, and a map from UInt32 keys
 * to UInt16 values. On success, Process writes that map to the hero through HeroDevelop and then
 * refreshes the hero's notice, so the notice is computed after the data has changed.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

using core.unit;

using GameCore;

public class PtcG2CAck_LearnYokeSkill : CProtocol
	{
		public const UInt32 PROTOCOL_TYPE = 716;

		public ECliRetCode m_eErrCode;
		public UInt32 m_dwHeroID;
		public SortedDictionary<UInt32, UInt16> m_oYokeSkill;

		public PtcG2CAck_LearnYokeSkill()
			: base(PROTOCOL_TYPE)
		{
			m_eErrCode = ECliRetCode.ECRC_SUCCESS;
			m_dwHeroID = 0;
			m_oYokeSkill = new SortedDictionary<UInt32,UInt16>();
		}

		public override void Clear()
		{
			m_eErrCode = ECliRetCode.ECRC_SUCCESS;
			m_dwHeroID = 0;
			m_oYokeSkill.Clear();
		}

		public override CData CreateData()
		{
			return (CData)(new PtcG2CAck_LearnYokeSkill());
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
			stream_cast.Marshal(this.m_oYokeSkill);

			return (IOctetsStream)stream_cast;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream stream_cast = (COctetsStream)os;

			stream_cast.UnMarshal(ref m_eErrCode);
			stream_cast.UnMarshal(ref m_dwHeroID);
			// The dictionary is passed without ref, so it is filled in place and the instance
			// keeps the object its constructor created.
			stream_cast.UnMarshal(m_oYokeSkill);

			return (IOctetsStream)stream_cast;
		}

		public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
		{
			CCore pCore = (CCore)pNetworkCallBack;

			// Any other code leaves both the hero's data and its notices untouched.
			if (m_eErrCode == ECliRetCode.ECRC_SUCCESS)
			{
				pCore.Account.HeroDevelop.UpdateYokeSkill(m_dwHeroID, m_oYokeSkill);
				pCore.NoticeProcessor.UpdateYokeSkillNotice(m_dwHeroID);
			}
		}
	}
