/*
 * Wraps one ESex value as a CData: construction and Clear both set ESEX_INVALIDE, and Marshal and
 * UnMarshal move that single field through a COctetsStream, which Clone also uses.
 */
using OBBENOR;
public class SetSexArg: CData {
	//性别(ESex)
	public ESex m_eSex;
	public SetSexArg()
	{
		m_eSex = ESex.ESEX_INVALIDE;
	}

	public override void Clear()
	{
		m_eSex = ESex.ESEX_INVALIDE;
	}

	public override CData CreateData()
	{
		return new SetSexArg();
	}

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
		// Any IOctetsStream that is not a COctetsStream makes this cast throw
		// InvalidCastException.
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(m_eSex);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_eSex);
		return os;
	}
}
