/*
 * A parameterless condition that holds when the unit's AI manager reports always-aim mode.
 */
using OBBENOR;
using GameCore;

public class AlawaysAim : CConditionBase
{

    public AlawaysAim()
    {
    
    }

    public override CConditionBase CreateCopy()
    {

        return new AlawaysAim();
    }
    public override string GetConditionName()
    {

        return "AlawaysAim";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        CUnit cUnit = pAiUnit as CUnit;

        // A unit without an AI manager fails the condition instead of being dereferenced.
        if (cUnit.UnitAiMgr == null)
        {

            return false;
        }

       return cUnit.UnitAiMgr.AlwaysAim();
    }
}
