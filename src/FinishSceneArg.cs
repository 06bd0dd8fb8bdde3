/*
 * Wraps a single FinishSceneInfo; Clear, Marshal and UnMarshal all forward to it, so the
 * serialized form is only that object's data.
 */
using OBBENOR;

public class FinishSceneArg : CData//: 结束场景传递的参数,还可以扩展啊
{
	public FinishSceneInfo m_oFinishSceneInfo;

	public FinishSceneArg ()
	{
		// The inner object is allocated here because UnMarshal fills it in place.
		m_oFinishSceneInfo = new FinishSceneInfo();
	}

	public override void Clear ()
	{
		m_oFinishSceneInfo.Clear();
	}

	public override CData CreateData ()
	{
		return new FinishSceneArg ( ) ;
	}

	public override CData Clone ()
	{
		COctetsStream temp = new COctetsStream ( );
		CData clone = CreateData ( );
		temp.Marshal ( this );
		temp.UnMarshal ( clone );
		return clone ;
	}

	public override IOctetsStream Marshal ( IOctetsStream os )
	{
		COctetsStream temp = (COctetsStream)os ;
		
		temp.Marshal ( m_oFinishSceneInfo );
		return os ;
	}

	public override IOctetsStream UnMarshal ( IOctetsStream os )
	{
		COctetsStream temp = (COctetsStream)os ;
		
		temp.UnMarshal ( m_oFinishSceneInfo );
		return os ;
	}
}
