/*
 * Holds one bonus record of an ID byte and three min/max integer pairs, and makes it serializable
 * through the OBBENOR CData contract. Marshal writes the seven fields in declaration order, and
 * UnMarshal reads them back in that same order. The two field lists must therefore change
 * together, or every field after the change is misread. Clone depends on that symmetry: it writes
 * this instance into a fresh COctetsStream and reads it back into a new instance from CreateData.
 */
using OBBENOR;

public class JieBiaoBonus : CData
{
    public byte m_btID;
    public int m_nMinFightingDelta;
    public int m_nMaxFightingDelta;
    public int m_nMinGoldFloat;
    public int m_nMaxGoldFloat;
    public int m_nMinItemFloat;
    public int m_nMaxItemFloat;


	public JieBiaoBonus()
	{   m_btID = 0;
	    m_nMinFightingDelta = 0;
	    m_nMaxFightingDelta = 0;
	    m_nMinGoldFloat = 0;
	    m_nMaxGoldFloat = 0;
	    m_nMinItemFloat = 0;
	    m_nMaxItemFloat = 0;
	}

	public override void Clear()
	{
	    m_btID = 0;
	    m_nMinFightingDelta = 0;
	    m_nMaxFightingDelta = 0;
	    m_nMinGoldFloat = 0;
	    m_nMaxGoldFloat = 0;
	    m_nMinItemFloat = 0;
	    m_nMaxItemFloat = 0;
	}

	public override CData CreateData()
    {
        return new JieBiaoBonus();
    }

    public override CData Clone()
    {
        COctetsStream raw = new COctetsStream();
        CData clone = CreateData();
        raw.Marshal(this);
        raw.UnMarshal(clone);

        return clone;
    }
    /* IMPLEMENT_DATA_END */

	public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.Marshal(m_btID);
        stream.Marshal(m_nMinFightingDelta);
        stream.Marshal(m_nMaxFightingDelta);
        stream.Marshal(m_nMinGoldFloat);
        stream.Marshal(m_nMaxGoldFloat);
        stream.Marshal(m_nMinItemFloat);
        stream.Marshal(m_nMaxItemFloat);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_btID);
        stream.UnMarshal(ref m_nMinFightingDelta);
        stream.UnMarshal(ref m_nMaxFightingDelta);
        stream.UnMarshal(ref m_nMinGoldFloat);
        stream.UnMarshal(ref m_nMaxGoldFloat);
        stream.UnMarshal(ref m_nMinItemFloat);
        stream.UnMarshal(ref m_nMaxItemFloat);

        return os;
    }
    /* IMPLEMENT_CDATA_END */
}
