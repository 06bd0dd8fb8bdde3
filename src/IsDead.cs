/*
 * AI script condition with no parameters that passes when IsDead on the owning unit's UnitAiMgr
 * returns true.
 */
using OBBENOR;

 
public class IsDead : CConditionBase
{
    public IsDead()
    {
    }

    public override CConditionBase CreateCopy()
    {
        return new IsDead();
    }

    public override string GetConditionName()
    {
        return "IsDead";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        // The cast throws if the unit is not a GameCore.CUnit.
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        return unit.UnitAiMgr.IsDead();
    }
}
