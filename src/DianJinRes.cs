/*
 * A DianJin response made of a result code and a list of DianJinInfo entries, both passed through
 * the COctetsStream overloads in that order. Clone copies it by round-tripping it through a new
 * stream.
 */
using System.Collections.Generic;
using OBBENOR;

public class DianJinRes : CData
{
    /// <summary>
    /// Result code for the request; it is ECRC_SUCCESS after construction and after Clear.
    /// </summary>
    public ECliRetCode m_eResult;
    /// <summary>
    /// Holds one DianJinInfo per entry; Clear empties this list in place rather than replacing it.
    /// </summary>
    public List< DianJinInfo > m_oVecDianJinInfo;


    public DianJinRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oVecDianJinInfo = new List< DianJinInfo >();
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oVecDianJinInfo.Clear();
        return;
    }

    public override CData CreateData()
    {
        return new DianJinRes();
    }


    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData clone = CreateData();
        oStream.Marshal( this );
        oStream.UnMarshal( clone );
        return clone;
    }


    public override IOctetsStream Marshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.Marshal( m_eResult );
        oStream.Marshal( m_oVecDianJinInfo );
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal( ref m_eResult );
        oStream.UnMarshal( m_oVecDianJinInfo );
        return os;
    }


}
