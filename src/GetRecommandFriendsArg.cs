/*
 * A request argument with no fields: Clear does nothing and both serializers write and read
 * nothing, so the encoded body is empty and Clone returns a fresh instance.
 */
using OBBENOR;

public class GetRecommandFriendsArg : CData
{
	#region CData实现
	public override void Clear()
	{
	}
	
	public override CData CreateData()
	{
		return new GetRecommandFriendsArg();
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
        // The cast still throws if os is not a COctetsStream.
        COctetsStream GOCTETSSTREAMNAME = (COctetsStream)os;

    	return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
        COctetsStream GOCTETSSTREAMNAME = (COctetsStream)os;

    	return os;
	}
	#endregion
}
