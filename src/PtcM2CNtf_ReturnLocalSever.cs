/*
 * A network message with no payload: Marshal and UnMarshal read and write no bytes, and on receipt
 * Process casts the callback to CCore and calls ReturnLocalServer on it.
 */
using OBBENOR;
using GameCore;

/// <summary>
/// [AutoCode(CHSName=通知客户端返回本服)]
/// </summary>
public class PtcM2CNtf_ReturnLocalSever : CProtocol
{
	/// <summary>
	/// Protocol type handed to the CProtocol base constructor to identify this message.
	/// </summary>
	public const uint PROTOCOL_TYPE = 273u;

	public PtcM2CNtf_ReturnLocalSever() : base(PROTOCOL_TYPE)
	{
	}

	public override void Clear()
	{
	}

	/// <summary>
	/// Returns true unconditionally.
	/// </summary>
	public override bool IsCanCache() 
	{
		return true; 
    }

	public override CData CreateData()
	{
		return new PtcM2CNtf_ReturnLocalSever();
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
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		return os;
	}

	/// <summary>
	/// The cast throws InvalidCastException if the receiver is any other INetworkCallBack. The link
	/// ID argument is not consulted.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore Core = (CCore)pNetworkCallBack;
		Core.ReturnLocalServer();
		return;
	}
};
