/*
 * AI script condition with no parameters that passes only when the unit is in a scene whose
 * controller is a GameCore.CRoomSceneController.
 */
using OBBENOR;
using UnityEngine;

public class IsMoveBetweenRegion : CConditionBase
{
    public IsMoveBetweenRegion()
    {
    }

    public override CConditionBase CreateCopy()
    {
        return new IsMoveBetweenRegion();
    }

    public override string GetConditionName()
    {
        return "IsMoveBetweenRegion";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        // unit是否还在场景中
        if (unit.Scene == null)
        {
            return false;
        }

        // unit是否有场景控制器
        GameCore.CRoomSceneController sceneController = unit.Scene.SceneController as GameCore.CRoomSceneController;

        if (sceneController == null)
        {
            return false;
        }

        return true;
    }
}
