/*
 * Holds one hero's ranking figures, a 32-bit hero ID and three 16-bit levels, and converts them to
 * and from a COctetsStream. Marshal and UnMarshal visit the fields in the same order, and that
 * order is the wire layout. Clone reuses this round trip to copy the object.
 */
using System;
using OBBENOR;
public class HeroRankInfo : CData
{
    public UInt32 m_dwHeroID;
    public UInt16 m_wKungfuLevel;
    public UInt16 m_wLevel;
    public UInt16 m_wStarLevel;
	public HeroRankInfo()
	{
        m_dwHeroID = 0;
        m_wKungfuLevel = 0;
        m_wLevel = 0;
        m_wStarLevel = 0;
	}

	public override void Clear()
	{
        m_dwHeroID = 0;
        m_wKungfuLevel = 0;
        m_wLevel = 0;
        m_wStarLevel = 0;
	}
    
	
	public override OBBENOR.CData CreateData()
	{
		return new HeroRankInfo();
	}

	public override OBBENOR.CData Clone()  
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData pData = CreateData();
		os.Marshal(this);
		os.UnMarshal(pData);
		return pData;	
	}

	/// <summary>
	/// The field order here must stay identical to UnMarshal's. If two fields were swapped, every
	/// field after them would be read from the wrong position.
	/// </summary>
	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{ 
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.Marshal(m_dwHeroID); }
		{ os_.Marshal(m_wKungfuLevel); }
		{ os_.Marshal(m_wLevel); }
		{ os_.Marshal(m_wStarLevel); }
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.UnMarshal(ref m_dwHeroID); }
		{ os_.UnMarshal(ref m_wKungfuLevel); }
		{ os_.UnMarshal(ref m_wLevel); }
		{ os_.UnMarshal(ref m_wStarLevel); }
		return os;
	}
}
