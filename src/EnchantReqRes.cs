/*
 * Carries the reply to an enchant request: a result code and the new enchant value, written in
 * that order. A newly built or cleared reply reads as success with a value of zero.
 */
using OBBENOR;


/// <summary>
/// 附魔请求反馈
/// </summary>
public class EnchantReqRes : CData
{
	public ECliRetCode m_eErrCode;			//错误码
	public uint m_dwNewEnchantValue;	//新的附魔值
	
	public EnchantReqRes()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwNewEnchantValue = 0;
	}
	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwNewEnchantValue = 0;
	}
	
	public override CData CreateData()
	{
		return new EnchantReqRes();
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
		// The error code goes first, and UnMarshal must read it back from the same position.
		_os_.Marshal(m_eErrCode);
		_os_.Marshal(m_dwNewEnchantValue);
        return os;
	}
	/// <summary>
	///	解码
	/// </summary>
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_eErrCode);
		_os_.UnMarshal(ref m_dwNewEnchantValue);
        return os;
	}
}
