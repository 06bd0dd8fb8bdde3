/*
 * Packs a bool, a uint kungfu id, a ushort count and a uint-to-ushort map as protocol type 527;
 * Marshal writes them in that order, UnMarshal reads them in the same order, and Clone copies by
 * round-tripping through a fresh stream.
 */
using System.Collections.Generic;
using OBBENOR;

public class PtcC2GReq_KungfuFragmentExchange : CProtocol
{
    public const uint PROTOCOL_TYPE = 527u;
    public bool m_bAuto;
    public uint m_dwKungfuID;
    /// <summary>
    /// ushort, so the count runs 0 to 65535.
    /// </summary>
    public ushort m_wCount;
    /// <summary>
    /// SortedDictionary enumerates its entries in ascending key order.
    /// </summary>
    public SortedDictionary<uint, ushort> m_oKungfuMap; 
    public PtcC2GReq_KungfuFragmentExchange() : base(PROTOCOL_TYPE)
	{
        m_bAuto = false;
        m_dwKungfuID = 0u;
        m_wCount = 0;
        m_oKungfuMap = new SortedDictionary<uint, ushort>();
	}
	public override void Clear()
	{
        m_bAuto = false;
        m_dwKungfuID = 0u;
        m_wCount = 0;
        m_oKungfuMap.Clear();
	}
    public override CData CreateData()
    {
        return new PtcC2GReq_KungfuFragmentExchange();
    }
	public override CData Clone()
	{
		COctetsStream oCOctetsStream = new COctetsStream();
		CData kCData = CreateData();
		oCOctetsStream.Marshal((CData)this);
		oCOctetsStream.UnMarshal(kCData);
		return kCData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        ((IOctetsStream)oCOctetsStream).Marshal(m_bAuto);
        ((IOctetsStream)oCOctetsStream).Marshal(m_dwKungfuID);
        ((IOctetsStream)oCOctetsStream).Marshal(m_wCount);
        // The map goes last, after the three scalars; UnMarshal reads it last too, so moving it on
        // one side only would shift the scalar reads.
        oCOctetsStream.Marshal(m_oKungfuMap);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_bAuto);
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_dwKungfuID);
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_wCount);
        oCOctetsStream.UnMarshal(m_oKungfuMap);
		return os;
	}
};
