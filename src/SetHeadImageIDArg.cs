/*
 * Wraps one uint head image ID as a CData; Marshal and UnMarshal each handle that single field.
 * Clone copies it by encoding into a temporary stream and decoding into a new instance.
 */
using OBBENOR;
using GameCore;

//   设置头像id  |_uint32_|
public class SetHeadImageIDArg : CData
{
    
    public uint 	m_dwHeadImageID; 	//设置头像id  
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public SetHeadImageIDArg()
	{
		// Zero is the value for both a new instance and a cleared one.
		m_dwHeadImageID = 0;
	}

	public override void Clear()
	{
		m_dwHeadImageID = 0;
	} 	
	
	public override CData CreateData()
	{
		return new SetHeadImageIDArg();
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
		rkOs.Marshal(m_dwHeadImageID);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(ref m_dwHeadImageID);
		return os;
	}	
}
