/*
 * Applies the server's skill point state: the current points, a UInt32 add-point time and the
 * number of skill point purchases. Process stores all three through HeroDevelop, refreshes every
 * skill notice, and then posts a SkillPointChangedMessage through the singleton core's dispatcher.
 */
using System;

using OBBENOR;

using core.unit;

using GameCore;

public class PtcG2CNtf_UpdateSkillPoint : CProtocol
	{
		public const UInt32 PROTOCOL_TYPE = 122;

		public UInt16 m_wSkillPoint;
		public UInt32 m_dwAddPointTime;
		public UInt16 m_wBuySkillPointTimes;

		public PtcG2CNtf_UpdateSkillPoint()
			: base(PROTOCOL_TYPE)
		{
			m_wSkillPoint = 0;
			m_dwAddPointTime = 0;
			m_wBuySkillPointTimes = 0;
		}

		public override void Clear()
		{
			m_wSkillPoint = 0;
			m_dwAddPointTime = 0;
			m_wBuySkillPointTimes = 0;
		}

		public override bool IsCanCache()
		{
			return true;
		}
		
		public override CData CreateData()
		{
			return (CData)(new PtcG2CNtf_UpdateSkillPoint());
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

			// The wire order is points, then time, then purchase count, and UnMarshal reads them
			// in that same order; reordering either side shifts every later field.
			stream_cast.Marshal(this.m_wSkillPoint);
			stream_cast.Marshal(this.m_dwAddPointTime);
			stream_cast.Marshal(this.m_wBuySkillPointTimes);

			return (IOctetsStream)stream_cast;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream stream_cast = (COctetsStream)os;

			stream_cast.UnMarshal(ref m_wSkillPoint);
			stream_cast.UnMarshal(ref m_dwAddPointTime);
			stream_cast.UnMarshal(ref m_wBuySkillPointTimes);

			return (IOctetsStream)stream_cast;
		}

		public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
		{
			CCore pCore = (CCore)pNetworkCallBack;

			// The values are stored first, so the notice refresh and any handler of the posted
			// message run after the new values are in place.
			pCore.GetAccount().HeroDevelop.UpdateSkillPoint(m_wSkillPoint, this.m_dwAddPointTime, this.m_wBuySkillPointTimes);
			pCore.NoticeProcessor.UpdateAllSkillNotice();

            SkillPointChangedMessage message = new SkillPointChangedMessage(); 
            CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(message);
		}
	}
