/*
 * Holds the friend list returned in a response as ClientFriendNode entries. Marshal and UnMarshal
 * pass the whole list to COctetsStream in one call, and Clone copies by writing into a fresh
 * stream and reading back into a new instance.
 */
using System.Collections.Generic;
using OBBENOR;

public class GetFriendsRes : CData
{
    public List<ClientFriendNode> m_oFriendList;
    
	public GetFriendsRes()
	{
		m_oFriendList = new List<ClientFriendNode>();
	}

	#region CData实现
	public override void Clear()
	{
		// Empties the list in place, so anything holding the same list reference sees it empty.
		m_oFriendList.Clear();
	}
	
	public override CData CreateData()
	{
		return new GetFriendsRes();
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
        COctetsStream GOCTETSSTREAMNAME = (COctetsStream)os;

		if (!GOCTETSSTREAMNAME.Marshal(m_oFriendList))
			return os;

    	return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
        COctetsStream GOCTETSSTREAMNAME = (COctetsStream)os;

		if (!GOCTETSSTREAMNAME.UnMarshal(m_oFriendList))
			return os;

    	return os;
	}
	#endregion
}
