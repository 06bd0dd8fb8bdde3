/*
 * Opens the door with a configured numeric ID through the room scene controller.
 */
using core.scene;

namespace GameCore
{
    public class CAiEffectOpenDoor : CAiEffect
    {
	private uint doorID;
        public CAiEffectOpenDoor()
        {
        }

        public override string GetName()
        {
            return("OpenDoor");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectOpenDoor();
        }

	/// <summary>
	/// Needs one argument; uint.Parse throws for negative or non-numeric text such as "-1" instead
	/// of returning false.
	/// </summary>
	protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            doorID = uint.Parse(oVecArg[0]);
            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
		// Only a CRoomSceneController can open doors; for any other controller the as-cast gives
		// null and Execute returns false.
		CRoomSceneController sceneController = pUnit.Core.Scene.SceneController as CRoomSceneController;
		if (sceneController == null)
		{
			return false;
		}
		sceneController.OpenDoorByDoorID(doorID);
            return true;
        }	
    }
}
