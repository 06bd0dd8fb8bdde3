/*
 * AI script action with no parameters that calls SelectClosestBattleNpc on the owning unit's
 * UnitAiMgr with its flag set to false and stores the returned value in m_dReturn.
 */
using OBBENOR;

public class SelectClosestBattleNpc : CUserAction
{
    public SelectClosestBattleNpc()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new SelectClosestBattleNpc();
    }

    public override string GetActionName()
    {
        return "SelectClosestBattleNpc";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.SelectClosestBattleNpc(false);

        return true;
    }
}
