/// <summary>
/// Holds three float components and copies them to and from a COctetsStream in X, Y, Z order. Clone
/// copies by marshalling into a fresh stream and unmarshalling into a new instance, so it relies on
/// Marshal and UnMarshal keeping that same order.
/// </summary>
public class FloatVector3 : OBBENOR.CData
{
	public float m_fX;

	public float m_fY;

	public float m_fZ;

	public FloatVector3()
	{
		m_fX = 0f;
		m_fY = 0f;
		m_fZ = 0f;
	}

	public override void Clear()
	{
		m_fX = 0f;
		m_fY = 0f;
		m_fZ = 0f;
	}

	public override OBBENOR.CData CreateData()
	{
		return new FloatVector3();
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
		// The cast throws InvalidCastException when given any IOctetsStream that is not a
		// COctetsStream.
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_fX);
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_fY);
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_fZ);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_fX);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_fY);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_fZ);
		return os;
	}
}
