/*
 * Sets attribute values on one unit from a server notification. The message carries a unit ID and
 * a sorted map from EAttribute to Int32. Process finds the unit through UnitFactory, takes its
 * Attribute component and writes each entry into that component.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

using core.unit;

using GameCore;

public class PtcG2CNtf_AttributeChanged : CProtocol
	{
		public const UInt32 PROTOCOL_TYPE = 217;

		public UInt32 m_dwUnitID;
		public SortedDictionary<EAttribute,Int32> m_oAttributes;

		public PtcG2CNtf_AttributeChanged()
			: base(PROTOCOL_TYPE)
		{
			m_dwUnitID = 0;
			m_oAttributes = new SortedDictionary<EAttribute,Int32>();
		}

		public override void Clear()
		{
			m_dwUnitID = 0;
			m_oAttributes.Clear();
		}

		public override CData CreateData()
		{
			return (CData)(new PtcG2CNtf_AttributeChanged());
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
			stream_cast.Marshal(this.m_oAttributes);

			return (IOctetsStream)stream_cast;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream stream_cast = (COctetsStream)os;

			stream_cast.UnMarshal(ref m_dwUnitID);
			stream_cast.UnMarshal(m_oAttributes);

			return (IOctetsStream)stream_cast;
		}

		public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
		{
			CCore pCore = (CCore)pNetworkCallBack;

			CUnit Unit = pCore.UnitFactory.GetUnit(m_dwUnitID);

			// If the unit is not found on this client, the whole notification is ignored.
			if (Unit != null)
			{
				core.unit.IAttributes pAttributes = Unit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;

				// Values are absolute: an entry of 500 sets that attribute to 500 whatever it held
				// before. Attributes not in the map keep their current values, and entries are
				// applied in ascending key order.
				foreach (KeyValuePair<EAttribute,Int32> oKP in m_oAttributes)
				{
					pAttributes[oKP.Key] = oKP.Value;
				}
			}
		}
	}
