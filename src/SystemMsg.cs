/*
 * Message record pairing a unit id with a text string. The string starts as string.Empty, not
 * null, is reset to it by Clear, and is serialised after the id.
 */
using OBBENOR;
using GameCore;

using core;
using core.skill;

public class SystemMsg : CData
{
	public uint m_dwUnitID;
	public string m_strMessage;

	public SystemMsg()
	{
		m_dwUnitID = 0;
		m_strMessage = string.Empty;
	}

	public override void Clear()
	{
		m_dwUnitID = 0;
		m_strMessage = string.Empty;
	}

	public override CData CreateData()
	{
		return new SystemMsg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();

		CData data = CreateData();

		os.Marshal(this);
		os.UnMarshal(data);

		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_dwUnitID);
		// The string follows the id on the wire, and UnMarshal reads it back into the field by ref
		// in the same order.
		_os_.Marshal(m_strMessage);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwUnitID);
		_os_.UnMarshal(ref m_strMessage);

		return os;
	}
}
