/*
 * Holds two strings, a name and a message text, that start as empty strings rather than null and
 * are written and read through a COctetsStream in that order.
 */
using OBBENOR;
public class SystemMsgConf: CData {
	//聊天系统配置名字字符串
	public string m_strName;
	//系统消息文本
	public string m_strMsgText;
	public SystemMsgConf()
	{
		m_strName = string.Empty;
		m_strMsgText = string.Empty;
	}

	public override void Clear()
	{
		m_strName = string.Empty;
		m_strMsgText = string.Empty;
	}

	public override CData CreateData()
	{
		return new SystemMsgConf();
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
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal((string)m_strName);
		oos.Marshal((string)m_strMsgText);
		return os;
	}
	/// <summary>
	/// Each ref read replaces the field's string reference with the one produced from the stream.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).UnMarshal(ref m_strName);
		((IOctetsStream)oos).UnMarshal(ref m_strMsgText);
		return os;
	}
}
