/*
 * Asks the room scene controller to clear the NPCs in a wave, passing the executing unit; the
 * effect takes no arguments.
 */
using core.scene;

namespace GameCore
{
    public class CAiEffectClearNpcInWave : CAiEffect
    {
        public CAiEffectClearNpcInWave()
        {
        }

        public override string GetName()
        {
            return("ClearNpcInWave");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectClearNpcInWave();
        }

	/// <summary>
	/// Accepts any argument list, including an empty one, and ignores it.
	/// </summary>
	protected override bool _Param(string[] oVecArg)
        {
            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
		// The as-cast yields null for any other controller type, and Execute then returns false.
		CRoomSceneController sceneController = pUnit.Core.Scene.SceneController as CRoomSceneController;
		if (sceneController == null)
		{
			return false;
		}
		sceneController.ClearNpcInWave(pUnit);
            return true;
        }	
    }
}
