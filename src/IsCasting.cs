/*
 * AI script condition with no parameters whose outcome is whatever IsCasting on the owning unit's
 * UnitAiMgr returns, which lets scripts branch on casting state.
 */
using OBBENOR;

 
public class IsCasting : CConditionBase
{
    public IsCasting()
    {
    }

    public override CConditionBase CreateCopy()
    {
        return new IsCasting();
    }

    public override string GetConditionName()
    {
        return "IsCasting";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        return unit.UnitAiMgr.IsCasting();
    }
}
