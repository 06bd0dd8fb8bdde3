/*
 * Script condition with no parameters that reads the MissionStart flag of the scene on the
 * singleton core, whatever unit it is checked on.
 */
using GameCore;
using OBBENOR;

public class IsMissionStart : CConditionBase
{
    public IsMissionStart()
    {
    }

    public override CConditionBase CreateCopy()
    {
        return new IsMissionStart();
    }

    public override string GetConditionName()
    {
        return "IsMissionStart";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        // The unit argument is ignored; the state comes from CSingletonCore.
        CCore normalCore = CSingletonCore.Instance().Core;
        // With no scene loaded, the mission counts as not started.
        if (normalCore.Scene != null)
        {
            return normalCore.Scene.MissionStart;
        }
        return false;
    }
}
