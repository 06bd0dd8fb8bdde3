/*
 * Wraps a single ECliRetCode result as a CData, encoded and decoded as its only field. Clone
 * copies it through a temporary stream into a new instance from CreateData.
 */
using OBBENOR;
using GameCore;

//   错误码   |_ECliRetCode_|
public class SetHeadImageIDRes : CData
{
    
    public ECliRetCode 	m_eResult; 	//错误码  
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public SetHeadImageIDRes()
	{
		// Defaults to ECRC_SUCCESS, so a new or cleared instance reports success until UnMarshal
		// overwrites it.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	} 	
	
	public override CData CreateData()
	{
		return new SetHeadImageIDRes();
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
		rkOs.Marshal(m_eResult);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(ref m_eResult);
		return os;
	}	
}
