/*
 * AI script action with no parameters that stores the value returned by SelectSkill on the owning
 * unit's UnitAiMgr directly in m_dReturn, where later steps can use it.
 */
using OBBENOR;

public class SelectSkill : CUserAction
{
    public SelectSkill()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new SelectSkill();
    }

    public override string GetActionName()
    {
        return "SelectSkill";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.SelectSkill();

        return true;
    }
}
