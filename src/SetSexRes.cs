/*
 * Wraps one ECliRetCode result as a CData; a new or cleared instance holds ECRC_SUCCESS, so an
 * instance never filled by UnMarshal still reads ECRC_SUCCESS.
 */
using OBBENOR;
public class SetSexRes: CData {
	//返回码(ECliRetCode)
	public ECliRetCode m_eResult;
	public SetSexRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override CData CreateData()
	{
		return new SetSexRes();
	}

	/// <summary>
	/// Copies by writing this object into a new stream and reading it back into a fresh CreateData
	/// instance.
	/// </summary>
	public override CData Clone()
	{
			COctetsStream oos = new COctetsStream();
			CData clone = CreateData();
			oos.Marshal((CData)this);
			oos.UnMarshal(clone);
			return clone;
		}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(m_eResult);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_eResult);
		return os;
	}
}
