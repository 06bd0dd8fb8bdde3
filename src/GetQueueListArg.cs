/// <summary>
/// Carries no fields, so Marshal and UnMarshal write and read nothing, and Clone yields a new empty
/// instance.
/// </summary>
public class GetQueueListArg : OBBENOR.CData
{
	public GetQueueListArg()
	{
	}

	public override void Clear()
	{
	}

	public override OBBENOR.CData CreateData()
	{
		return new GetQueueListArg();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		OBBENOR.CData cData = CreateData();
		cOctetsStream.Marshal((OBBENOR.CData)this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		// The cast still throws InvalidCastException for a stream that is not a COctetsStream,
		// even though nothing is written.
		COctetsStream os2 = (COctetsStream)os;
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os2 = (COctetsStream)os;
		return os;
	}
}
