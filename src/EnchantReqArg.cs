/*
 * Carries an enchant request made of a role ID, a kungfu slot and the list of materials spent,
 * written to the stream in that order. Clear empties the existing list instead of allocating a new
 * one.
 */
using System.Collections.Generic;
using OBBENOR;


/// <summary>
/// 附魔请求参数
/// </summary>
public class EnchantReqArg : CData
{
	public uint m_dwRoleID;		//武侠
	public EKungfuPos m_eKungfuPos;	//武功位置
	public List<ItemChangeInfo> m_oCostMaterials;	//消耗的材料
	
	public EnchantReqArg()
	{
		m_dwRoleID = 0;
		m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
		m_oCostMaterials = new List<ItemChangeInfo>();
	}
	public override void Clear()
	{
		m_dwRoleID = 0;
		m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
		m_oCostMaterials.Clear();
	}
	
	public override CData CreateData()
	{
		return new EnchantReqArg();
	}
	
	public override CData Clone()
	{
		COctetsStream _os_ = new COctetsStream();
		CData _ret_ = CreateData();
		_os_.Marshal(this);
		_os_.UnMarshal(_ret_);
		return _ret_;
	}
	/// <summary>
	///	编码
	/// </summary>
	public override IOctetsStream Marshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_dwRoleID);
		_os_.Marshal(m_eKungfuPos);
		_os_.Marshal(m_oCostMaterials);
        return os;
	}
	/// <summary>
	///	解码
	/// </summary>
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwRoleID);
		_os_.UnMarshal(ref m_eKungfuPos);
		// The list is passed without ref, so decoded entries can only go into the existing list
		// object, which the constructor allocates and Clear keeps.
		_os_.UnMarshal(m_oCostMaterials);
        return os;
	}
}
