/*
 * Applies a server snapshot of units to the client. For each entry in the list, Process either
 * updates the existing unit with that ID or creates one through the unit factory. It seeds initial
 * skill SP from the map config, places the unit in the scene when the entry says so, and copies
 * max HP, HP and tolerance into its attributes. The account's battle heroes are refreshed only
 * after the loop, so every unit is in place before that update runs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;
using core;
using core.unit;
using core.skill;

//同步所有单位信息
public class PtcG2CNtf_SyncAllUnitInfo : CProtocol {
	//协议类型
	public const uint PROTOCOL_TYPE = 130;

	//单位信息列表
	public List<UnitInfo> m_oVecUnitInfo = new List<UnitInfo>();

	public PtcG2CNtf_SyncAllUnitInfo() : base( PROTOCOL_TYPE ) {
	}

	public override void Clear()
	{
		m_oVecUnitInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_SyncAllUnitInfo();
	}

	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData tmpData = this.CreateData();
		tmpStream.Marshal( (CData)this );
		tmpStream.UnMarshal( tmpData );
		return tmpData;
	}

	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream aOs = (COctetsStream)os;
	
		aOs.Marshal( m_oVecUnitInfo );

		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{		
		COctetsStream aOs = (COctetsStream)os;
		
		aOs.UnMarshal( m_oVecUnitInfo );

		return os;
	}

	public override void Process( INetworkCallBack pNetworkCallBack,uint dwTcpLinkID )
	{
		CUnitFactory oUnitFactory = ((CCore)pNetworkCallBack).UnitFactory;
		CScene oScene = ((CCore)pNetworkCallBack).Scene;
		CCore core = (CCore)pNetworkCallBack;
		for (int ii=0; ii<m_oVecUnitInfo.Count; ++ii)
		{
			UnitInfo pUnitInfo = m_oVecUnitInfo[ii];
			// On guild-boss maps, each entry with a nonzero account ID and a non-empty name is
			// added to the account's name list. This runs before the unit lookup, so it happens
			// whether or not the unit already exists.
			if (oScene != null && oScene.MapCfg.MapType == EMapType.EMT_GUILD_BOSS)
			{
				if (pUnitInfo.m_qwAccountID != 0 && pUnitInfo.m_strAccountName.Length > 0)
				{
					core.Account.AddAccountNameList(pUnitInfo.m_qwAccountID, pUnitInfo.m_strAccountName);
				}
			}

			CUnit pUnit = oUnitFactory.GetUnit(pUnitInfo.m_dwUnitID);
			if(pUnit != null) 
			{			
				LearnedSkill pLearnedSkill = pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
				// The initial SP from the map config is applied once per unit, guarded by
				// canInitSP, and never on the home map or when the value is 0. It is skipped
				// while no scene is loaded.
				if (oScene != null && pUnit.canInitSP && pLearnedSkill != null && oScene.MapCfg.MapType != EMapType.EMT_HOME && oScene.MapCfg.m_dwInitSP > 0)//将ini表中的initsp大于0的地图设置为玩家的初始内力
				{
					pUnit.canInitSP = false;
					pLearnedSkill.ResetSkillSP(oScene.MapCfg.m_dwInitSP);
				}

				pUnit.SyncUnitInfo(pUnitInfo);
				// An existing unit is added to the scene only when the server marks it in scene
				// and it has no scene yet, so a repeated sync does not add it twice.
				if(oScene != null && pUnitInfo.m_bIsInScene && pUnit.Scene == null)
				{
					oScene.AddUnit(pUnit, pUnitInfo.m_oPos,pUnitInfo.m_fFaceTo);
				}
			} else {
				pUnit = oUnitFactory.CreateUnit(pUnitInfo);
				LearnedSkill pLearnedSkill = pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
				if (oScene != null && pUnit.canInitSP && pLearnedSkill != null && oScene.MapCfg.MapType != EMapType.EMT_HOME && oScene.MapCfg.m_dwInitSP > 0)
				{
					pUnit.canInitSP = false;
					pLearnedSkill.ResetSkillSP(oScene.MapCfg.m_dwInitSP);
				}
				if(oScene != null && pUnitInfo.m_bIsInScene)
				{
					oScene.AddUnit(pUnit,pUnitInfo.m_oPos,pUnitInfo.m_fFaceTo);
				}
			}
			//同步属性
			IAttributes attr = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
			// Attributes are written after SyncUnitInfo and scene placement, so these server
			// values are the last ones applied in each pass; max HP is set before HP.
			if (attr!= null)
			{
				attr[EAttribute.ATTR_MAX_HP] = pUnitInfo.m_nMaxHP;
				attr[EAttribute.ATTR_HP] = pUnitInfo.m_nHP;
				//通用属性
				attr[EAttribute.ATTR_TOLERANCE] = pUnitInfo.m_nTolerance;
			}
		}

		core.Account.UpdateBattelHeros();
	}
}
//@PROTOCOL_END
