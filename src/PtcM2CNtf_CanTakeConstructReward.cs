/*
 * Notification with an empty body. PROTOCOL_TYPE goes to the CProtocol base, and Marshal and
 * UnMarshal write and read nothing. Clone returns a fresh instance through that round trip, and
 * IsCanCache always returns true. Process casts the network callback to CCore.
 */
using System;
using OBBENOR;
using GameCore;

    /// <summary>
	/// 可以?取建筑?奖?
    /// </summary>
    [Serializable]
    public class PtcM2CNtf_CanTakeConstructReward : CProtocol
    {
        public const uint PROTOCOL_TYPE = 627;

        public PtcM2CNtf_CanTakeConstructReward() : base(PROTOCOL_TYPE) { }

        public override void Clear()
        {
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcM2CNtf_CanTakeConstructReward();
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

            return os;
        }

        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            var pipe = (COctetsStream)os;

            return os;
        }

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            // A direct cast, so a callback of another type throws InvalidCastException.
            CCore pCCore = (CCore)pNetworkCallBack;
		}
    };
