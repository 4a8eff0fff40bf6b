/*
 * Shared singleton that hands out the campaign processor and the item and role tables. Each call
 * reads them from the core again instead of keeping its own copy.
 */
namespace BRAVANIA
{
    using GameCore;

    public class ChapterInfo
    {
        private ChapterInfo()
        {
        }

        public CampaignProcessor GetCampaign()
        {
            CampaignProcessor campaign = CSingletonCore.Instance().Core.GetCampaign();
            return campaign;
        }

        public ItemTable GetItemTableMgr()
        {
            return CSingletonCore.Instance().Core.ItemTableMgr;
        }

        public RoleTable GetRoleTableMgr()
        {
            return CSingletonCore.Instance().Core.RoleTableMgr;
        }

        public static readonly ChapterInfo Instance = new ChapterInfo();
    }
}
