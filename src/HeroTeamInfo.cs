/*
 * Holds a team as a list of UInt32 entries, marshaled and unmarshaled as the only field. Clone
 * copies the team through a new COctetsStream, so the copy gets its own list.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class HeroTeamInfo : CData
{
    public List<UInt32> m_oHeros;

	public HeroTeamInfo()
	{
        m_oHeros = new List<UInt32>();
	}

	public override void Clear()
	{
        // The list is emptied in place, not replaced.
        m_oHeros.Clear();
	}

	public override CData CreateData()
	{
		return new HeroTeamInfo();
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
        oOs.Marshal(m_oHeros);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(m_oHeros);
		return os;
	}
}
