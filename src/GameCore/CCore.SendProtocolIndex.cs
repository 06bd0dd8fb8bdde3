namespace GameCore
{
    public partial class CCore
    {
        /// <summary>
        /// Send-template ids named by GuildProcessor; each is the id CProtocolCfgMgr registers for
        /// the protocol class of the same name.
        /// </summary>
        public enum SendProtocolIndex : uint
        {
            PtcC2MReq_SetGuildBossMessage = 736,
            PtcC2GReq_ReviveHero = 774,
        }
    }
}
