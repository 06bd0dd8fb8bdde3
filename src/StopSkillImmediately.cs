/*
 * AI script action with no parameters that calls StopSkillImmediately on the owning unit's
 * UnitAiMgr and stores 1 in m_dReturn when it returns true, otherwise 0.
 */
using OBBENOR;

public class StopSkillImmediately : CUserAction
{
    public StopSkillImmediately()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new StopSkillImmediately();
    }

    public override string GetActionName()
    {
        return "StopSkillImmediately";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.StopSkillImmediately()?1:0;

        return true;
    }
}
