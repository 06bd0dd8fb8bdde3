/*
 * Writes the result of a one-click enchant into a hero's enchant table. The message carries a
 * result code, a role ID, a kungfu position and the new enchant value, serialized in that order.
 * On success, Process looks the hero up through the singleton core, writes the value under that
 * position and refreshes that role's enchant notice.
 */
using System;

using OBBENOR;

using core.unit;

using GameCore;

public class PtcG2CAck_OneClickEnchant : CProtocol
	{
		public const UInt32 PROTOCOL_TYPE = 647;

		public ECliRetCode m_eResult;
		public UInt32 m_dwRoleID;
		public EKungfuPos m_eKungfuPos;
		public UInt32 m_dwNewEnchantValue;

		public PtcG2CAck_OneClickEnchant()
			: base(PROTOCOL_TYPE)
		{
			m_eResult = ECliRetCode.ECRC_SUCCESS;
			m_dwRoleID = 0;
			// KUNGFU_POS_NONE holds only until UnMarshal reads the position sent by the server.
			m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
			m_dwNewEnchantValue = 0;
		}

		public override void Clear()
		{
			m_eResult = ECliRetCode.ECRC_SUCCESS;
			m_dwRoleID = 0;
			m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
			m_dwNewEnchantValue = 0;
		}

		public override bool IsCanCache()
		{
			return true;
		}

		public override CData CreateData()
		{
			return (CData)(new PtcG2CAck_OneClickEnchant());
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

			stream_cast.Marshal(this.m_eResult);
			stream_cast.Marshal(this.m_dwRoleID);
			stream_cast.Marshal(this.m_eKungfuPos);
			stream_cast.Marshal(this.m_dwNewEnchantValue);

			return (IOctetsStream)stream_cast;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream stream_cast = (COctetsStream)os;

			stream_cast.UnMarshal(ref m_eResult);
			stream_cast.UnMarshal(ref m_dwRoleID);
			stream_cast.UnMarshal(ref m_eKungfuPos);
			stream_cast.UnMarshal(ref m_dwNewEnchantValue);

			return (IOctetsStream)stream_cast;
		}

		public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
		{
			CCore pCore = (CCore)pNetworkCallBack;

			if (m_eResult == ECliRetCode.ECRC_SUCCESS)
			{
				HeroInfo oHI = CSingletonCore.Instance().Core.GetAccount().GetSingleHero(this.m_dwRoleID);

				// An unknown role ends processing early, so the notice refresh is skipped as well.
				if (oHI == null)
					return;

				// Insert-or-replace: a stored 10 with a new value of 25 leaves 25 rather than 35,
				// and a position that is not yet stored is added with 25.
				if (oHI.m_oEnchantInfo.ContainsKey(m_eKungfuPos))
				{
					oHI.m_oEnchantInfo[m_eKungfuPos] = m_dwNewEnchantValue;
				}
				else
				{
					oHI.m_oEnchantInfo.Add(m_eKungfuPos, m_dwNewEnchantValue);
				}

				CSingletonCore.Instance().Core.NoticeProcessor.UpdateEnchantNotice(m_dwRoleID);
			}
		}
	}
