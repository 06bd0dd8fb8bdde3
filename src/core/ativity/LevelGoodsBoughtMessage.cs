/*
 * Message carrying the level of bought level goods, dispatched as LevelGoodsBought.
 */
namespace core.ativity
{
    public class LevelGoodsBoughtMessage : core.message.Message
    {
        public LevelGoodsBoughtMessage(ushort level) : base(core.message.MessageType.LevelGoodsBought)
        {
            Level = level;
        }

        public ushort Level { get; private set; } // 购买限购礼包的等级
    }
}
