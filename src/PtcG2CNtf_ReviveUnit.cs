/*
 * Handles a server notice that a unit or role has revived, carrying only its ID. Outside
 * guild-boss maps, Process asks UnitFactory to revive the unit. On a guild-boss map it instead
 * counts revives per ID in the account's guild-boss hero list.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

using core.unit;

using GameCore;

public class PtcG2CNtf_ReviveUnit : CProtocol
	{
		public const UInt32 PROTOCOL_TYPE = 775;

		public UInt32 m_dwUnitOrRoleID;

		public PtcG2CNtf_ReviveUnit()
			: base(PROTOCOL_TYPE)
		{
			m_dwUnitOrRoleID = 0;
		}

		public override void Clear()
		{
			m_dwUnitOrRoleID = 0;
		}

		public override bool IsCanCache()
		{
			return true;
		}
		
		public override CData CreateData()
		{
			return (CData)(new PtcG2CNtf_ReviveUnit());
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

			stream_cast.Marshal(this.m_dwUnitOrRoleID);

			return (IOctetsStream)stream_cast;
		}

		public override IOctetsStream UnMarshal(IOctetsStream os)
		{
			COctetsStream stream_cast = (COctetsStream)os;

			stream_cast.UnMarshal(ref m_dwUnitOrRoleID);

			return (IOctetsStream)stream_cast;
		}

		public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
		{
			CCore pCore = (CCore)pNetworkCallBack;

			// The current scene's map type decides the branch, so the same ID either revives a
			// scene unit or only updates a counter.
			if (pCore.Scene.MapCfg.m_eMapType != EMapType.EMT_GUILD_BOSS)
			{
				pCore.UnitFactory.ReviveUnit(m_dwUnitOrRoleID, true, false);
			}
			else
			{
				SortedDictionary<UInt32, UInt16> o_ReviveCount = pCore.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oReviveCount;

				// The first revive of an ID stores 1 and each later one adds 1, so a third
				// notification for the same ID leaves 3.
				if (o_ReviveCount.ContainsKey(m_dwUnitOrRoleID) == true)
				{
					o_ReviveCount[m_dwUnitOrRoleID]++;
				}
				else
				{
					o_ReviveCount.Add(m_dwUnitOrRoleID, 1);
				}
			}
		}
	}
