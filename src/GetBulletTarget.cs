/*
 * A parameterless action that stores the AI manager's GetTargetID result in m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetBulletTarget : CUserAction
{

    public GetBulletTarget()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetBulletTarget();
    }
    public override string GetActionName()
    {

        return "GetBulletTarget";
    }


    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetTargetID();
        // Always reports success; the value travels only through m_dReturn, which callers read as
        // the target.
        return true;
    }
}
