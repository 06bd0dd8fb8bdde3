/*
 * Result of a reward-take request: a single client return code that defaults to success and is the
 * only field written to or read from the stream.
 */
using OBBENOR;

//领取奖励结果
public class TakeGuildBossRewardRes : CData
{
    public TakeGuildBossRewardRes()
    {
        Clear();
    }

    public override void Clear()
    {
        // Success is both the initial value and the cleared value, so a result left unset reads as
        // success.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    
    public override CData CreateData()
    {
        return new TakeGuildBossRewardRes();
    }
    public override CData Clone()
    {
        COctetsStream tmpStream = new COctetsStream();
        CData pData = CreateData();
        tmpStream.Marshal(this);
        tmpStream.UnMarshal(pData);

        return pData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        Stream.Marshal(m_eResult);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        Stream.UnMarshal(ref m_eResult);
        return os;
    }
    
    public ECliRetCode m_eResult = ECliRetCode.ECRC_SUCCESS          ;//成功并有奖励获得，还是失败
}
