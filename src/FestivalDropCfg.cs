/*
 * Describes one festival drop rule: an ID, begin, end and show dates, a list of map types, and the
 * item, count, probability and daily cap of the drop. Marshal writes the nine fields in a fixed
 * order, and UnMarshal reads them back in that same order. Clone relies on this: it marshals into
 * a new stream and unmarshals into a new instance from CreateData, so the copy gets its own Date
 * objects and list.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class FestivalDropCfg : CData
{
    public UInt16 m_wID;

    public Date m_oBeginDate;

    public Date m_oEndDate;

    public List<EMapType> m_oMapType;

    public UInt32 m_dwDropItemID;

    public UInt16 m_wDropItemCount;

    public UInt16 m_wDropProb;

    public UInt16 m_wDayDropCount;

    public Date m_oShowDate;

	public FestivalDropCfg()
	{
        m_wID = 0;
        m_oBeginDate = new Date();
        m_oEndDate = new Date();
        m_oMapType = new List<EMapType>();
        m_dwDropItemID = 0;
        m_wDropItemCount = 0;
        m_wDropProb = 0;
        m_wDayDropCount = 0;
        m_oShowDate = new Date();
	}

	public override void Clear()
	{
        m_wID = 0;
        // The Date objects and the map list are cleared in place rather than replaced, so any
        // references held elsewhere see the reset.
        m_oBeginDate.Clear();
        m_oEndDate.Clear();
        m_oMapType.Clear();
        m_dwDropItemID = 0;
        m_wDropItemCount = 0;
        m_wDropProb = 0;
        m_wDayDropCount = 0;
        m_oShowDate.Clear();
	}

	public override CData CreateData()
	{
		return new FestivalDropCfg();
	}

    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oData = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_wID);
        oOs.Marshal(m_oBeginDate);
        oOs.Marshal(m_oEndDate);
        oOs.Marshal(m_oMapType);
        oOs.Marshal(m_dwDropItemID);
        oOs.Marshal(m_wDropItemCount);
        oOs.Marshal(m_wDropProb);
        oOs.Marshal(m_wDayDropCount);
        oOs.Marshal(m_oShowDate);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_wID);
        // Dates and the list are passed without ref, so the stream fills the existing objects; the
        // constructor makes sure those objects exist.
        oOs.UnMarshal(m_oBeginDate);
        oOs.UnMarshal(m_oEndDate);
        oOs.UnMarshal(m_oMapType);
        oOs.UnMarshal(ref m_dwDropItemID);
        oOs.UnMarshal(ref m_wDropItemCount);
        oOs.UnMarshal(ref m_wDropProb);
        oOs.UnMarshal(ref m_wDayDropCount);
        oOs.UnMarshal(m_oShowDate);
		return os;
	}
}
