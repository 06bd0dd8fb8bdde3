/*
 * Message of type GetRankList carrying the one leaderboard type to request, readable through
 * RankType.
 */
using OBBENOR;
using core.message;

namespace GameCore
{
    public class GetRankListMessage : Message
    {
        private ERankType m_eRankType;

        public GetRankListMessage(ERankType eRankType)
            : base(MessageType.GetRankList)
        {
            m_eRankType = eRankType;
        }

        public ERankType RankType
        {
            get { return m_eRankType; }
        }
    }
}
