/// <summary>
/// Protocol type 280 carrying a 64-bit scene ID and two flags, accepted and cross-server,
/// serialized in that order. Both the constructor and Clear reset it to scene 0 with both flags
/// false, and Clone copies it by marshalling into a fresh stream and unmarshalling into a new
/// instance.
/// </summary>
public class PtcC2MAck_QueueEnterSceneConfirm : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 280u;

	public ulong m_qwSceneID;

	public bool m_bAccepted;

	public bool m_bIsCrossServer;

	public PtcC2MAck_QueueEnterSceneConfirm()
		: base(280u)
	{
		m_qwSceneID = 0uL;
		m_bAccepted = false;
		m_bIsCrossServer = false;
	}

	public override void Clear()
	{
		m_qwSceneID = 0uL;
		m_bAccepted = false;
		m_bIsCrossServer = false;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2MAck_QueueEnterSceneConfirm();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		OBBENOR.CData cData = CreateData();
		cOctetsStream.Marshal((OBBENOR.CData)this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	/// <summary>
	/// The write order is scene ID, accepted flag, cross-server flag; UnMarshal must read them back
	/// in this order, or the two booleans would trade values.
	/// </summary>
	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_qwSceneID);
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_bAccepted);
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_bIsCrossServer);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_qwSceneID);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_bAccepted);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_bIsCrossServer);
		return os;
	}
}
