/*
 * Argument with no fields. Marshal and UnMarshal write and read nothing, so its encoded body is
 * empty, and Clone yields a new empty instance by that round trip.
 */
using System;
using OBBENOR;

    [Serializable]
    public class LeaveGuildArg : CData
    {
        public LeaveGuildArg()
        {
        }

        public override void Clear()
        {
        }

        public override CData CreateData()
        {
            return new LeaveGuildArg();
        }

        public override CData Clone()
        {
            var pipe = new COctetsStream();
            CData data = this.CreateData();
            pipe.Marshal(this);
            pipe.UnMarshal(data);
            return data;
        }

        /// <summary>
        /// Any field added later must be written here and read in UnMarshal in the same order.
        /// </summary>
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
    }
