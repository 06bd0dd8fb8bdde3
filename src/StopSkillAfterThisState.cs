/*
 * AI script action with no parameters that calls StopSkillAfterThisState on the owning unit's
 * UnitAiMgr and stores its result in m_dReturn as 1 for true or 0 for false.
 */
using OBBENOR;

public class StopSkillAfterThisState : CUserAction
{
    public StopSkillAfterThisState()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new StopSkillAfterThisState();
    }

    public override string GetActionName()
    {
        return "StopSkillAfterThisState";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.StopSkillAfterThisState()?1:0;

        return true;
    }
}
