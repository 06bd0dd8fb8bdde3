/*
 * A parameterless action that asks the unit's AI manager to attack a neighbour and stores the
 * outcome in m_dReturn as 1 for true, 0 for false.
 */
using OBBENOR;
using GameCore;

public class AttackNeighbor : CUserAction
{

    public AttackNeighbor()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new AttackNeighbor();
    }
    public override string GetActionName()
    {

        return "AttackNeighbor";
    }


    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.AttackNeighbor() ? 1 : 0;
        // Always reports success; callers read m_dReturn for the attack result.
        return true;
    }
}
