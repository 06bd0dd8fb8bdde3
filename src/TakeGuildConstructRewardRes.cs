/*
 * Holds a result code and a BattleDropInfo object as a CData payload, serialized in that order
 * through a COctetsStream. The drop info object is created once in the constructor and reused by
 * Clear and UnMarshal. Clone copies the payload by a marshal and unmarshal round trip.
 */
using OBBENOR;
using GameCore;
using core;

public class TakeGuildConstructRewardRes : CData
{
    public ECliRetCode m_eResult;           
    public BattleDropInfo m_oDropInfo;      

    public TakeGuildConstructRewardRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oDropInfo = new BattleDropInfo();
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // Clears the owned drop info in place rather than replacing it.
        m_oDropInfo.Clear();
    }

    public override CData CreateData()
    {
        return new TakeGuildConstructRewardRes();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData other = this.CreateData();

        os.Marshal(this);
        os.UnMarshal(other);
        return other;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream MarshalStream = (COctetsStream)os;
        MarshalStream.Marshal(this.m_eResult);
        MarshalStream.Marshal(this.m_oDropInfo);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        UnMarshalStream.UnMarshal(ref this.m_eResult);
        // Passed without ref, so the drop info is read into the object built in the constructor.
        UnMarshalStream.UnMarshal(this.m_oDropInfo);
        return os;
    }
}
