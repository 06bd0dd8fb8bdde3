/*
 * A single shared instance giving shortcuts to the core's campaign processor and its item and role
 * tables, each read from CSingletonCore on every call.
 */
namespace BRAVANIA
{
    public class ChapterInfo
    {
        private ChapterInfo() {}
        public static readonly ChapterInfo Instance = new ChapterInfo();

        public GameCore.CampaignProcessor GetCampaign()
        {
            // A null campaign is logged but still returned.
            var res = GameCore.CSingletonCore.Instance().Core.GetCampaign();
            if (res == null)
                Logger.Log("Campaign is null");
            return res;
        }

        public GameCore.ItemTable GetItemTableMgr()
        {
            return GameCore.CSingletonCore.Instance().Core.ItemTableMgr;
        }

        public GameCore.RoleTable GetRoleTableMgr()
        {
            return GameCore.CSingletonCore.Instance().Core.RoleTableMgr;
        }
    }
}
