/*
 * AI script condition with no parameters that passes exactly when GetIsCastByAi on the owning
 * unit's UnitAiMgr returns true, so scripts can branch on that flag.
 */
using OBBENOR;

 
public class IsCastByAi : CConditionBase
{
    public IsCastByAi()
    {
    }

    public override CConditionBase CreateCopy()
    {
        return new IsCastByAi();
    }

    public override string GetConditionName()
    {
        return "IsCastByAi";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        return unit.UnitAiMgr.GetIsCastByAi();
    }
}
