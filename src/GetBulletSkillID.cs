/*
 * A parameterless action that stores the AI manager's GetSkillID result in m_dReturn, despite the
 * class being named for a bullet skill.
 */
using OBBENOR;
using GameCore;

public class GetBulletSkillID : CUserAction
{

    public GetBulletSkillID()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetBulletSkillID();
    }
    public override string GetActionName()
    {

        return "GetBulletSkillID";
    }


    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetSkillID();
        // Always reports success; the value travels only through m_dReturn.
        return true;
    }
}
