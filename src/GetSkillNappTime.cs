/*
 * AI script action with no parameters that stores the owning unit's skill pause time, taken from
 * its UnitAiMgr, in m_dReturn.
 */
using OBBENOR;

public class GetSkillNappTime : CUserAction
{
    public GetSkillNappTime()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new GetSkillNappTime();
    }

    public override string GetActionName()
    {
        return "GetSkillNappTime";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // The explicit cast throws InvalidCastException if the AI unit is not a GameCore.CUnit.
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;
        m_dReturn = unit.UnitAiMgr.GetSkillNappTime();
        return true;
    }
}
