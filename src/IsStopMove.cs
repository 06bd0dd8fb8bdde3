/*
 * AI script condition with no parameters that passes when IsStopMove on the owning unit's
 * UnitAiMgr returns true; it is a separate query from IsMoving.
 */
using OBBENOR;

 
public class IsStopMove : CConditionBase
{
    public IsStopMove()
    {
    }

    public override CConditionBase CreateCopy()
    {
        return new IsStopMove();
    }

    public override string GetConditionName()
    {
        return "IsStopMove";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        return unit.UnitAiMgr.IsStopMove();
    }
}
