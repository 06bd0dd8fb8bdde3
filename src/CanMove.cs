/*
 * A parameterless condition that reads CanMove from the unit itself, not from its AI manager.
 */
using OBBENOR;
using GameCore;

public class CanMove : CConditionBase
{

    public CanMove()
    {
    }

    public override CConditionBase CreateCopy()
    {

        return new CanMove();
    }
    public override string GetConditionName()
    {
        return "CanMove";
    }
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // No parameters are read, so definition cannot fail.
        return true;
    }
    protected override bool _Check(IAiUnit pAiUnit)
    {
        CUnit cUnit = pAiUnit as CUnit;

        return cUnit.CanMove;
    }
}
