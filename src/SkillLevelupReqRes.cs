/*
 * Carries an error code and a skill level as a result pair. The enum goes through the
 * COctetsStream cast and the level through the interface.
 */
using OBBENOR;

// SkillLevelupReqRes
public class SkillLevelupReqRes : CData
{
    // 返回的错误代码
    public ECliRetCode m_eErrCode;
    // 返回的技能等级
    public ushort m_wSkillLevel;

    public SkillLevelupReqRes()
    {
        // A new or cleared instance reads as ECRC_SUCCESS with level 0, so code that checks only
        // the error code cannot tell an unfilled result from a successful one.
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wSkillLevel = 0;
    }
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wSkillLevel = 0;
    }
    public override CData CreateData() { return new SkillLevelupReqRes();}
    public override CData Clone()
    {
        COctetsStream beClone = new COctetsStream();
        CData clone = CreateData();
        beClone.Marshal((CData)this);
        beClone.UnMarshal(clone);
        return clone;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream s = (COctetsStream)os;
        s.Marshal(m_eErrCode);
        os.Marshal(m_wSkillLevel);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = (COctetsStream)os;
        s.UnMarshal(ref m_eErrCode);
        os.UnMarshal(ref m_wSkillLevel);
        return os;
    }
}
