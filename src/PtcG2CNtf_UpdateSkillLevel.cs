/*
 * Replaces one hero's skill level list with the list received from the server. The message carries
 * a role ID followed by a list of SkillInfo. Process finds the hero through the singleton core
 * rather than through the callback argument.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

using core.unit;

using GameCore;

public class PtcG2CNtf_UpdateSkillLevel : CProtocol
	{
		public const UInt32 PROTOCOL_TYPE = 162;

		public UInt32 m_dwRoleID;
		public List<SkillInfo> m_oSkillLevel;

		public PtcG2CNtf_UpdateSkillLevel()
			: base(PROTOCOL_TYPE)
		{
			m_dwRoleID = 0;
			m_oSkillLevel = new List<SkillInfo>();
		}

		public override void Clear()
		{
			m_dwRoleID = 0;
			m_oSkillLevel.Clear();
		}

		public override CData CreateData()
		{
			return (CData)(new PtcG2CNtf_UpdateSkillLevel());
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

			stream_cast.Marshal(this.m_dwRoleID);
			stream_cast.Marshal(this.m_oSkillLevel);

			return (IOctetsStream)stream_cast;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream stream_cast = (COctetsStream)os;

			stream_cast.UnMarshal(ref m_dwRoleID);
			stream_cast.UnMarshal(m_oSkillLevel);

			return (IOctetsStream)stream_cast;
		}

		public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
		{
			HeroInfo oHI = CSingletonCore.Instance().Core.GetAccount().GetSingleHero(this.m_dwRoleID);

			// An unknown role ID drops the update.
			if (oHI == null)
				return;

			// Assigns this message's list object to the hero, replacing the whole list rather than
			// merging entries skill by skill.
			oHI.m_oSkillLevel = this.m_oSkillLevel;
		}
	}
