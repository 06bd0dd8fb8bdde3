/*
 * Carries the success flag of a level-reward purchase as one bool, written by Marshal and read by
 * UnMarshal. Clone round-trips it through a new stream into an instance from CreateData.
 */
using OBBENOR;

public class BuyLevelRewardRes : CData
{
    /// 是否成功
    public bool m_bSucceed;


    public BuyLevelRewardRes()
    {
        m_bSucceed = false;
    }

    public override void Clear()
    {
        // The constructor and Clear both start at false, so a new or reset result reads as not
        // succeeded until it is set.
        m_bSucceed = false;
        return;
    }

    public override CData CreateData()
    {
        return new BuyLevelRewardRes();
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
        os.Marshal( m_bSucceed );                 // 是否成功
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        os.UnMarshal( ref m_bSucceed );           // 是否成功
        return os;
    }


}
