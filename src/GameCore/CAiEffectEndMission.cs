/*
 * Ends the current campaign as a win or a loss, chosen by a boolean argument, through the room
 * scene controller.
 */
using System;
using core.scene;

namespace GameCore
{
    public class CAiEffectEndMission : CAiEffect
    {
	private bool win;
        public CAiEffectEndMission()
        {
        }

        public override string GetName()
        {
            return("EndMission");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectEndMission();
        }

	/// <summary>
	/// Boolean.Parse accepts "true" or "false" in any case with surrounding whitespace; other text
	/// is caught, leaving win unchanged (false on a new instance) while still returning true.
	/// </summary>
	protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }

			try
			{
            win = Boolean.Parse(oVecArg[0]);
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}

            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
		CRoomSceneController sceneController = pUnit.Core.Scene.SceneController as CRoomSceneController;
		if (sceneController == null)
		{
			return false;
		}
		// A true flag calls OnWinCampaign, a false one OnFailCampaign; there is no third outcome.
		if (win)
			sceneController.OnWinCampaign();
		else
			sceneController.OnFailCampaign();
            return true;
        }	
    }
}
