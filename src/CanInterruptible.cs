/*
 * A parameterless condition whose result is whatever AiCanInterruptible returns on the unit's AI
 * manager.
 */
using OBBENOR;
using GameCore;

public class CanInterruptible : CConditionBase
{

    public CanInterruptible()
    {
    }

    public override CConditionBase CreateCopy()
    {

        return new CanInterruptible();
    }
    public override string GetConditionName()
    {

        return "CanInterruptible";
    }
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // No parameters are read, so definition cannot fail.
        return true;
    }
    protected override bool _Check(IAiUnit pAiUnit)
    {
        CUnit cUnit = pAiUnit as CUnit;

        return cUnit.UnitAiMgr.AiCanInterruptible();
    }
}
