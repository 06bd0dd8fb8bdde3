/*
 * Holds a level and two integer lists, m_oAddPoint and m_oPiPeiRate, and serializes them in that
 * order through COctetsStream.
 */
using System.Collections.Generic;
using OBBENOR;

public class TaoHuaFightingGrade : CData
{
    public TaoHuaFightingGrade()
    {
        m_nLevel = 0;
        // Both lists are created once and emptied in place by Clear.
        m_oAddPoint = new List<int>();
        m_oPiPeiRate = new List<int>();
    }
    public int m_nLevel;
    public List<int> m_oAddPoint;
    public List<int> m_oPiPeiRate;


    public override void Clear()
    {
        m_nLevel = 0;
        m_oAddPoint.Clear();
        m_oPiPeiRate.Clear();
    }


    public override CData CreateData() { return new TaoHuaFightingGrade(); }


    /// <summary>
    /// Copies by a round trip through a fresh stream into a blank instance from CreateData.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData pData = CreateData();
        oStream.Marshal(this);
        oStream.UnMarshal(pData);
        return pData;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.Marshal(m_nLevel);
        oStream.Marshal(m_oAddPoint);
        oStream.Marshal(m_oPiPeiRate);
        return os;
    }


    /// <summary>
    /// Reads the level by ref, then fills the two lists in the order Marshal wrote them. Both are
    /// List&lt;int&gt;, so swapping them on one side would exchange their contents with no error.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_nLevel);
        oStream.UnMarshal(m_oAddPoint);
        oStream.UnMarshal(m_oPiPeiRate);
        return os;
    }
}
