/*
 * A serializable record of four ulong counters: two amounts named for purchase and system-present
 * sources, and a used total for each. Marshal and UnMarshal move them in declaration order, while
 * Clear and the constructor zero all four. Clone copies through a round trip on a fresh
 * COctetsStream.
 */
using OBBENOR;
using GameCore;
/// <summary>
/// [AutoCode(CHSName=元宝)]
/// </summary>
public class YuanBao : CData {

	/// <summary>
	/// [AutoCode(CHSName=可用充值元宝)]
	/// </summary>
	public ulong m_qwPurchaseYuanBao;
	/// <summary>
	/// [AutoCode(CHSName=赠送元宝)]
	/// </summary>
	public ulong m_qwSystemPresentYuanBao;
	/// <summary>
	/// [AutoCode(CHSName=已使用赠送元宝)]
	/// </summary>
	public ulong m_qwUseSystemYuanBao;
	/// <summary>
	/// [AutoCode(CHSName=已使用充值元宝)]
	/// </summary>
	public ulong m_qwUsePurchaseYuanBao;
	/// <summary>
	/// Resets all four counters to zero, matching the constructor.
	/// </summary>
	public override void Clear()
	{
		m_qwPurchaseYuanBao = (ulong)0;
		m_qwSystemPresentYuanBao = (ulong)0;
		m_qwUseSystemYuanBao = (ulong)0;
		m_qwUsePurchaseYuanBao = (ulong)0;
	}

	public YuanBao()
	{
		m_qwPurchaseYuanBao = (ulong)0;
		m_qwSystemPresentYuanBao = (ulong)0;
		m_qwUseSystemYuanBao = (ulong)0;
		m_qwUsePurchaseYuanBao = (ulong)0;
	}

	public override CData CreateData()
	{
		return new YuanBao();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData pReturnValue = CreateData();
		temp.Marshal((CData)this);
		temp.UnMarshal(pReturnValue);
		return pReturnValue;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The write order is purchase, system present, used system, then used purchase. The two
		// used counters come in the reverse order of their sources, and UnMarshal reads the same
		// sequence.
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).Marshal(m_qwPurchaseYuanBao);
		((IOctetsStream)thisTemp).Marshal(m_qwSystemPresentYuanBao);
		((IOctetsStream)thisTemp).Marshal(m_qwUseSystemYuanBao);
		((IOctetsStream)thisTemp).Marshal(m_qwUsePurchaseYuanBao);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).UnMarshal(ref m_qwPurchaseYuanBao);
		((IOctetsStream)thisTemp).UnMarshal(ref m_qwSystemPresentYuanBao);
		((IOctetsStream)thisTemp).UnMarshal(ref m_qwUseSystemYuanBao);
		((IOctetsStream)thisTemp).UnMarshal(ref m_qwUsePurchaseYuanBao);
		return os;
	}
};
