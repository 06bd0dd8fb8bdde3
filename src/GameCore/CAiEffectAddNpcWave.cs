/*
 * Holds a wave file name and, on execution, asks the room scene controller to add a temporary NPC
 * wave from that file.
 */
using core.scene;

namespace GameCore
{
    public class CAiEffectAddNpcWave : CAiEffect
    {
	private string waveFileName;
        public CAiEffectAddNpcWave()
        {
        }

        public override string GetName()
        {
            return("AddNpcWave");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectAddNpcWave();
        }

	/// <summary>
	/// Takes exactly one argument, stored verbatim as the wave file name; any other count returns
	/// false.
	/// </summary>
	protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            waveFileName = oVecArg[0];
            return true;
        }

        public override bool Execute(CUnit pUnit)
        {

				// Returns false when the unit, its core's scene or that scene's controller is
				// missing.
				if (pUnit == null  || pUnit.Core.Scene == null || pUnit.Core.Scene.SceneController == null)
				{
					return false;
				}

				// With a controller of any other type nothing is added, yet Execute still returns
				// true.
				if (pUnit.Core.Scene.SceneController is CRoomSceneController)
				{
					CRoomSceneController sceneController = pUnit.Core.Scene.SceneController as CRoomSceneController;

					if (sceneController == null)
					{
						return false;
					}

					sceneController.AddTempNpcWave(waveFileName);
				}

            return true;
        }	
    }
}
