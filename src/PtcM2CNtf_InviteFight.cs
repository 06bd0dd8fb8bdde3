/*
 * Protocol message of type 808 carrying a target's ID, name, head image ID and level. These are
 * written and read in that order, stopping at the first failed step, and Process only casts the
 * callback to GameCore.CCore.
 */
using OBBENOR;
using UnityEngine;

public class PtcM2CNtf_InviteFight : CProtocol
{
	public const uint PROTOCOL_TYPE = 808;
    public ulong m_qwTargetID;
    
    public string m_strTargetName;
    
    public uint m_dwHeadImageID;
    
    /// <summary>
    /// A sixteen-bit level, so values above 65535 cannot be carried.
    /// </summary>
    public ushort m_wLevel;
    
	public PtcM2CNtf_InviteFight() : base(PROTOCOL_TYPE)
	{
		m_qwTargetID = 0;
		m_strTargetName = string.Empty;
		m_dwHeadImageID = 0;
		// The constructor and Clear use the same defaults: zero for the numbers and an empty,
		// non-null name.
		m_wLevel = 0;
	}

	#region CData实现

	public override void Clear()
	{
		m_qwTargetID = 0;
		m_strTargetName = string.Empty;
		m_dwHeadImageID = 0;
		m_wLevel = 0;
	}
	
	public override bool IsCanCache()
	{
    	return true;
	}
	
	public override CData CreateData()
	{
		return new PtcM2CNtf_InviteFight();
    }
	
	public override CData Clone()
	{
        COctetsStream pStream = new COctetsStream();
        CData pData = CreateData();
		 
		pStream.Marshal(this);
        pStream.UnMarshal(pData);
        
        return pData;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
      COctetsStream Protocol = (COctetsStream)os;

		if (!Protocol.Marshal(m_qwTargetID))
			return os;

		if (!Protocol.Marshal(m_strTargetName))
			return os;

		if (!Protocol.Marshal(m_dwHeadImageID))
			return os;

		if (!Protocol.Marshal(m_wLevel))
			return os;

    	return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
        COctetsStream Protocol = (COctetsStream)os;

		if (!Protocol.UnMarshal(ref m_qwTargetID))
			return os;

		if (!Protocol.UnMarshal(ref m_strTargetName))
			return os;

		if (!Protocol.UnMarshal(ref m_dwHeadImageID))
			return os;

		// A failed earlier read returns before this one, so the fields after it are not touched.
		if (!Protocol.UnMarshal(ref m_wLevel))
			return os;

    	return os;
	}
	#endregion
	
  public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
  {
      // A direct cast, so a callback that is not a CCore throws InvalidCastException.
      GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
  }
}
