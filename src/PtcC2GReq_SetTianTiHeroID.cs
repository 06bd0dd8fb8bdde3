/*
 * Defines a protocol message carrying a list of unsigned 32-bit values, m_oVecTianTiHeroID, which
 * the constructor allocates and Clear empties in place.
 */
using OBBENOR;

public class PtcC2GReq_SetTianTiHeroID : CProtocol
{
	public const uint PROTOCOL_TYPE = 0x26A;
	public System.Collections.Generic.List<System.UInt32> m_oVecTianTiHeroID;
	public PtcC2GReq_SetTianTiHeroID() : base(PROTOCOL_TYPE)
	{
		m_oVecTianTiHeroID = new System.Collections.Generic.List<System.UInt32>();
	}

	override public void Clear()
	{
		m_oVecTianTiHeroID.Clear();
	}

	override public CData CreateData()
	{
		return new PtcC2GReq_SetTianTiHeroID();
	}

	override public CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData pData = CreateData();
		os.Marshal(this);
		os.UnMarshal(pData);
		return pData;
	}

	override public IOctetsStream Marshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.Marshal(m_oVecTianTiHeroID);
		return _os_;
	}

	override public IOctetsStream UnMarshal(IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		// The list is passed without ref, so this field refers to the same list object before and
		// after the call, and anyone holding that list sees what was read.
		os.UnMarshal(m_oVecTianTiHeroID);
		return _os_;
	}

}
