/*
 * Switches one status flag on a unit from a server notification. The message carries the unit ID,
 * the changer's ID, the status and its new boolean value. Process finds the unit, takes its Status
 * component, sets that flag and records the changer ID.
 */
using System;

using OBBENOR;

using core.unit;

using GameCore;

public class PtcG2CNtf_UnitStatusChanged : CProtocol
	{
		public const UInt32 PROTOCOL_TYPE = 475;

		public UInt32 m_dwUnitID;
		public UInt32 m_dwChangerID;
		public EUnitStatus m_eStatus;
		public bool m_bValue;

		public PtcG2CNtf_UnitStatusChanged()
			: base(PROTOCOL_TYPE)
		{
			m_dwUnitID = 0;
			m_dwChangerID = 0;
			// Stun is only the default until UnMarshal reads the status the server sent.
			m_eStatus = EUnitStatus.Stun;
			m_bValue = false;
		}

		public override void Clear()
		{
			m_dwUnitID = 0;
			m_dwChangerID = 0;
			m_eStatus = EUnitStatus.Stun;
			m_bValue = false;
		}

		public override bool IsCanCache()
		{
			return true;
		}

		public override CData CreateData()
		{
			return (CData)(new PtcG2CNtf_UnitStatusChanged());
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

			stream_cast.Marshal(this.m_dwUnitID);
			stream_cast.Marshal(this.m_dwChangerID);
			stream_cast.Marshal(this.m_eStatus);
			stream_cast.Marshal(this.m_bValue);

			return (IOctetsStream)stream_cast;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream stream_cast = (COctetsStream)os;

			stream_cast.UnMarshal(ref m_dwUnitID);
			stream_cast.UnMarshal(ref m_dwChangerID);
			stream_cast.UnMarshal(ref m_eStatus);
			stream_cast.UnMarshal(ref m_bValue);

			return (IOctetsStream)stream_cast;
		}

		public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
		{
			CCore pCore = (CCore)pNetworkCallBack;

			CUnit Unit = pCore.UnitFactory.GetUnit(m_dwUnitID);

			// If the unit is missing, or has no Status component, the notification is dropped
			// without any change.
			if (Unit != null)
			{
				core.unit.UnitStatus pUS = Unit.GetComponent(core.unit.EUnitComponentType.Status) as core.unit.UnitStatus;

				if (pUS != null)
				{
					// The indexer sets this one flag and leaves the others as they were; ChangerID
					// keeps only the latest changer, replacing any earlier one.
					pUS[m_eStatus] = m_bValue;
					pUS.ChangerID = m_dwChangerID;
				}
			}
		}
	}
