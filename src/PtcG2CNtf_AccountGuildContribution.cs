/*
 * Notification carrying two uint contribution values, which are written and read in the same
 * order. When it arrives, Process treats the network callback as CCore. It first stores both
 * values into the account's guild data and then posts an AccountGuildContributionChangeMessage
 * carrying the same pair through the MessageDispatcher. Because the store comes before the post,
 * anything that handles the message and reads the account data sees the new values. Clone copies
 * the message by a stream round trip, and IsCanCache always returns true.
 */
using System;
using OBBENOR;
using GameCore;

    /// <summary>
    /// ?会????
    /// </summary>
    [Serializable]
    public class PtcG2CNtf_AccountGuildContribution : CProtocol
    {
        public const uint PROTOCOL_TYPE = 414;
        public uint m_dwContributionValue; // ?会??
        public uint m_dwContributionValueCost; // 历史?消耗的?会??
        
        public PtcG2CNtf_AccountGuildContribution() : base(PROTOCOL_TYPE)
        {
            m_dwContributionValue = 0;
            m_dwContributionValueCost = 0;
        }

        public override void Clear()
        {
            m_dwContributionValue = 0;
            m_dwContributionValueCost = 0;
        }
        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcG2CNtf_AccountGuildContribution();
        }

        public override CData Clone()
        {
            var pipe = new COctetsStream();
            CData data = this.CreateData();
            pipe.Marshal(this);
            pipe.UnMarshal(data);
            return data;
        }

        public override IOctetsStream Marshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            // Writes the current value before the cost value; UnMarshal reads them in that same
            // order.
            pipe.Marshal(this.m_dwContributionValue);
            pipe.Marshal(this.m_dwContributionValueCost);

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            pipe.UnMarshal(ref m_dwContributionValue);
            pipe.UnMarshal(ref m_dwContributionValueCost);

            return os;
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
			// The as-cast yields null if the callback is not a CCore, and the next line then
			// throws a NullReferenceException.
			CCore pCCore = pNetworkCallBack as CCore;
			// The account data is updated before the message is posted, so readers see values that
			// match the message.
			pCCore.Account.AccountInfo.m_oAccountMainData.m_oAccountGuildData.m_dwContributionValue = this.m_dwContributionValue;
			pCCore.Account.AccountInfo.m_oAccountMainData.m_oAccountGuildData.m_dwContributionValueCost = this.m_dwContributionValueCost;
			// The message takes its copies of the two values from this notification, not from the
			// account data.
			AccountGuildContributionChangeMessage message = new AccountGuildContributionChangeMessage(this.m_dwContributionValue, this.m_dwContributionValueCost);
			pCCore.MessageDispatcher.PostMessage(message);
        }
    };
