/// <summary>
/// Bundles a hero's ID, star level, kungfu level, level and guild ID, and serializes them in
/// declaration order, mixing 32-bit, 16-bit and 64-bit unsigned fields. Clone depends on Marshal
/// and UnMarshal using the same order and field types, since C# overload resolution picks the
/// stream method from each field's type.
/// </summary>
public class HeroQueueData : OBBENOR.CData
{
	public uint m_dwHeroID;

	public uint m_dwStarLevel;

	public ushort m_wKungfuLevel;

	public ushort m_wLevel;

	public ulong m_qwGuildID;

	public HeroQueueData()
	{
		m_dwHeroID = 0u;
		m_dwStarLevel = 0u;
		m_wKungfuLevel = 0;
		m_wLevel = 0;
		m_qwGuildID = 0uL;
	}

	public override void Clear()
	{
		m_dwHeroID = 0u;
		m_dwStarLevel = 0u;
		m_wKungfuLevel = 0;
		m_wLevel = 0;
		m_qwGuildID = 0uL;
	}

	public override OBBENOR.CData CreateData()
	{
		return new HeroQueueData();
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
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_dwHeroID);
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_dwStarLevel);
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_wKungfuLevel);
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_wLevel);
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_qwGuildID);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		// Reads in exactly the write order; changing a field's type, for example from ushort to
		// uint, would select a different overload, so both methods must change together.
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_dwHeroID);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_dwStarLevel);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_wKungfuLevel);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_wLevel);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_qwGuildID);
		return os;
	}
}
