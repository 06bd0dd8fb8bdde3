/*
 * A network message carrying a session key string and a ushort zone ID. Marshal writes the key
 * before the zone ID, and UnMarshal reads them in that same order. On receipt, Process stores the
 * key on the CCore callback and then calls StartCrossServer with the zone ID. Clone round-trips
 * the two fields through a fresh COctetsStream.
 */
using OBBENOR;
using GameCore;

/// <summary>
/// [AutoCode(CHSName=通知玩家开始跨服)]
/// </summary>
public class PtcM2CNtf_StartCrossSever : CProtocol
{
	public const uint PROTOCOL_TYPE = 269u;
	public string m_strSessionKey;
	public ushort m_wZoneID;

	public PtcM2CNtf_StartCrossSever() : base(PROTOCOL_TYPE)
	{
		// The default is an empty string rather than null, so a fresh or cleared message has a
		// non-null key to marshal.
		m_strSessionKey = "";
		m_wZoneID = 0;
	}

	public override void Clear()
	{
		m_strSessionKey = "";
		m_wZoneID = 0;
	}

	public override bool IsCanCache() 
	{
		return true; 
    }

	public override CData CreateData()
	{
		return new PtcM2CNtf_StartCrossSever();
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
		COctetsStream thisTemp = (COctetsStream)os;
		thisTemp.Marshal(m_strSessionKey);
		((IOctetsStream)thisTemp).Marshal(m_wZoneID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).UnMarshal(ref m_strSessionKey);
		((IOctetsStream)thisTemp).UnMarshal(ref m_wZoneID);
		return os;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore Core = (CCore)pNetworkCallBack;
		// The key is assigned before StartCrossServer runs, so it is already in place on CCore
		// during that call.
		Core.CrossSessionKey = m_strSessionKey;
		Core.StartCrossServer(m_wZoneID);
		return;
	}
};
