/*
 * Response carrying recommended friends as a list of ClientFriendNode. The constructor creates the
 * list once and it is then reused: Clear empties it, and the whole list is serialized through one
 * COctetsStream call in each direction.
 */
using System.Collections.Generic;
using OBBENOR;

public class GetRecommandFriendsRes : CData
{
    public List<ClientFriendNode> m_oRecommandFriendsList;
    
	public GetRecommandFriendsRes()
	{
		m_oRecommandFriendsList = new List<ClientFriendNode>();
	}

	#region CData实现
	public override void Clear()
	{
		m_oRecommandFriendsList.Clear();
	}
	
	public override CData CreateData()
	{
		return new GetRecommandFriendsRes();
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

		if (!GOCTETSSTREAMNAME.Marshal(m_oRecommandFriendsList))
			return os;

    	return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
        COctetsStream GOCTETSSTREAMNAME = (COctetsStream)os;

		// Reads into the list the constructor allocated, so the field must not be set to null
		// before decoding.
		if (!GOCTETSSTREAMNAME.UnMarshal(m_oRecommandFriendsList))
			return os;

    	return os;
	}
	#endregion
}
