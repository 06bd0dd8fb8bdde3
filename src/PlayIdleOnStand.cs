/*
 * AI script action with no parameters that calls TryPlayIdle on the owning unit's UnitAiMgr and
 * writes nothing to m_dReturn.
 */
using OBBENOR;

public class PlayIdleOnStand : CUserAction
{
    public PlayIdleOnStand()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new PlayIdleOnStand();
    }

    public override string GetActionName()
    {
        return "PlayIdleOnStand";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        // Any outcome of TryPlayIdle is ignored; the action reports success regardless.
        unit.UnitAiMgr.TryPlayIdle();

        return true;
    }
}
