/*
 * A parameterless condition that passes exactly when the unit's AI manager has its AutoSteering
 * property set.
 */
using OBBENOR;
using GameCore;

public class AutoSteering : CConditionBase
{

    public AutoSteering()
    {
    }

    public override CConditionBase CreateCopy()
    {

        return new AutoSteering();
    }
    public override string GetConditionName()
    {
        return "AutoSteering";
    }
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // No parameters are read, so definition cannot fail.
        return true;
    }
    protected override bool _Check(IAiUnit pAiUnit)
    {
        CUnit cUnit = pAiUnit as CUnit;

        return cUnit.UnitAiMgr.AutoSteering;
    }
}
