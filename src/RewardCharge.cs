/*
 * Holds a string and a SortedDictionary from uint to uint, encoded with the string first and the
 * map second. The map keeps its keys in ascending order, so iteration order does not depend on
 * insertion order.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

//    |_string_|    |_std_map_uint32_uint32__|
public class RewardCharge : CData
{
    
    public string 	m_strSumChargeBeginTime;
    public SortedDictionary<uint, uint> m_oMapRewardDropID;
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public RewardCharge()
	{
		m_strSumChargeBeginTime = string.Empty;
		// Created in the constructor so a fresh instance has a map ready for UnMarshal to fill.
		m_oMapRewardDropID = new SortedDictionary<uint, uint>();
	}

	public override void Clear()
	{
		m_strSumChargeBeginTime = string.Empty;
		// Clear empties the existing map instead of allocating a new one, and UnMarshal decodes
		// into that same instance.
		m_oMapRewardDropID.Clear();
	} 	
	
	public override CData CreateData()
	{
		return new RewardCharge();
	}
	
	public override CData Clone()
	{
		COctetsStream ocTempSteram = new COctetsStream();
			ocTempSteram.Marshal(this);
		CData roRes = CreateData();
		ocTempSteram.UnMarshal(roRes);
		return roRes;
	}		

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.Marshal(m_strSumChargeBeginTime);
		rkOs.Marshal(m_oMapRewardDropID);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(ref m_strSumChargeBeginTime);
		rkOs.UnMarshal(m_oMapRewardDropID);
		return os;
	}	
}
