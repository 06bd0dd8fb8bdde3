/*
 * Carries a role ID and a skill group ID, serialized as those two values in that order. Nothing
 * here requires a COctetsStream.
 */
using OBBENOR;

// SkillLevelupReqArg
public class SkillLevelupReqArg : CData
{
    // 角色ID
    public uint m_dwRoleID;
    // 技能分组ID
    public ushort m_wSkillGroupID;

    public SkillLevelupReqArg()
    {
        m_dwRoleID = 0;
        m_wSkillGroupID = 0;
    }
    public override void Clear()
    {
        m_dwRoleID = 0;
        m_wSkillGroupID = 0;
    }
    public override CData CreateData() { return new SkillLevelupReqArg();}
    /// <summary>
    /// Example: with m_dwRoleID 7 and m_wSkillGroupID 3, Clone writes 7 then 3 and reads them back
    /// into the new instance as 7 and 3. Swapping the two reads would put the values in the wrong
    /// fields.
    /// </summary>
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
        os.Marshal(m_dwRoleID);
        os.Marshal(m_wSkillGroupID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        os.UnMarshal(ref m_dwRoleID);
        os.UnMarshal(ref m_wSkillGroupID);
        return os;
    }
}
