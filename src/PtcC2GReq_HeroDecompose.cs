/*
 * Sends protocol type 772 with a uint-to-ushort map as its only field; Marshal and UnMarshal hand
 * the whole map to COctetsStream, and Clone copies through a fresh stream.
 */
using System.Collections.Generic;
using OBBENOR;

public class PtcC2GReq_HeroDecompose : CProtocol
{
    public const uint PROTOCOL_TYPE = 772u;
    /// <summary>
    /// Values are ushort, so each lies in 0 to 65535; SortedDictionary enumerates entries in
    /// ascending key order.
    /// </summary>
    public SortedDictionary<uint, ushort> m_oHeroFragment;
    public PtcC2GReq_HeroDecompose() : base(PROTOCOL_TYPE)
	{
        m_oHeroFragment = new SortedDictionary<uint, ushort>();
	}
	public override void Clear()
	{
        m_oHeroFragment.Clear();
	}
    /// <summary>
    /// No IsCanCache override here, so the base class's answer applies.
    /// </summary>
    public override CData CreateData()
    {
        return new PtcC2GReq_HeroDecompose();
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
        oCOctetsStream.Marshal(m_oHeroFragment);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        oCOctetsStream.UnMarshal(m_oHeroFragment);
		return os;
	}
};
