/*
 * AI script condition with no parameters that returns IsMoving from the owning unit's UnitAiMgr as
 * its outcome.
 */
using OBBENOR;

 
public class IsMoving : CConditionBase
{
    public IsMoving()
    {
    }

    public override CConditionBase CreateCopy()
    {
        return new IsMoving();
    }

    public override string GetConditionName()
    {
        return "IsMoving";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        // The cast throws InvalidCastException for AI units that are not a CUnit.
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        return unit.UnitAiMgr.IsMoving();
    }
}
