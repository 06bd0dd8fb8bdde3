/*
 * Describes what a hero breaks down into: one fragment item ID and a count. The count is a ushort,
 * which limits it to 0 through 65535. Both fields are written ID first and read in the same order.
 */
using OBBENOR;


public class HeroDecomposeCfg : CData
{
	public uint m_dwFragmentID;		//碎片ID
	public ushort m_wItemCount;		//碎片数量
	
	public HeroDecomposeCfg()
	{
		m_dwFragmentID = 0;
		m_wItemCount = 0;
	}
	
	public override void Clear()
	{
		m_dwFragmentID = 0;
		m_wItemCount = 0;
	}
	
	public override CData CreateData()
	{
		return new HeroDecomposeCfg();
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
		_os_.Marshal(m_dwFragmentID);
		_os_.Marshal(m_wItemCount);
        return os;
	}
	/// <summary>
	///	解码
	/// </summary>
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwFragmentID);
		_os_.UnMarshal(ref m_wItemCount);
        return os;
	}
}
