/*
 * A parameterless condition that passes when the room scene controller's WinOnTimeout returns
 * true.
 */
using OBBENOR;
using GameCore;

public class WinOnTimeout : CConditionBase
{

    public WinOnTimeout()
    {
    }
    public override CConditionBase CreateCopy()
    {

        return new WinOnTimeout();
    }
    public override string GetConditionName()
    {

        return "WinOnTimeout";
    }
    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }
    protected override bool _Check(IAiUnit pAiUnit)
    {

        CRoomSceneController cRoomSceneController = pAiUnit as CRoomSceneController;

        // An AI unit that is not a CRoomSceneController casts to null and fails the condition
        // instead of throwing.
        if (cRoomSceneController == null)
        {
            return false;
        }
        
        return cRoomSceneController.WinOnTimeout();
    }
}
