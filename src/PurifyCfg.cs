/*
 * Holds a purify configuration: a UInt16 enchant suit number and a list of PurifyStructCfg. Unlike
 * the protocol classes, it derives from CData directly and has no protocol type or Process step;
 * it only clears, serializes and clones itself.
 */
using System;
using System.Collections.Generic;

using OBBENOR;


	/// <summary>
	/// PurifyCfg
	/// </summary>
	public class PurifyCfg : CData
	{
		public UInt16 m_wEnchantSuitNumber;

		public List<PurifyStructCfg> m_oPurifyVector;

		public PurifyCfg()
		{
			m_wEnchantSuitNumber = 0;
			m_oPurifyVector = new List<PurifyStructCfg>();
		}

		public override void Clear()
		{
			m_wEnchantSuitNumber = 0;
			m_oPurifyVector.Clear();
		}

		public override CData CreateData()
		{
			return (CData)(new PurifyCfg());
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

			stream_cast.Marshal(this.m_wEnchantSuitNumber);
			stream_cast.Marshal(this.m_oPurifyVector);

			return (IOctetsStream)stream_cast;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream stream_cast = (COctetsStream)os;

			stream_cast.UnMarshal(ref m_wEnchantSuitNumber);
			// The number is read before the list, matching Marshal, and the list is filled in
			// place without ref.
			stream_cast.UnMarshal(m_oPurifyVector);

			return (IOctetsStream)stream_cast;
		}
	}
