/*
 * AI script action with no parameters that calls SetNpcActivate on the owning unit's UnitAiMgr and
 * always reports success.
 */
using OBBENOR;

// 设置Npc Activate
public class SetNpcActivate : CUserAction
{
    public SetNpcActivate()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new SetNpcActivate();
    }

    public override string GetActionName()
    {
        return "SetNpcActivate";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        // This action writes no value to m_dReturn.
        unit.UnitAiMgr.SetNpcActivate();

        return true;
    }
}
