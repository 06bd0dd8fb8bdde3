/*
 * AI script condition that reads no parameters and returns true for every unit without looking at
 * the unit.
 */
using OBBENOR;

// 是否已经与主人太近了
public class IsTooClose : CConditionBase
{
    public IsTooClose()
    {
    }

    public override CConditionBase CreateCopy()
    {
        return new IsTooClose();
    }

    public override string GetConditionName()
    {
        return "IsTooClose";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        return true;
    }
}
