/*
 * Succeeds once the given number of milliseconds has elapsed. Tag holds any caller value.
 */
namespace core.process
{
    public class DelayProcess : Process
    {
        /// <summary>
        /// A left value of 0 means the full total. DelayProcess(1000) starts with 1000 ms left.
        /// </summary>
        public DelayProcess(uint total, uint left = 0)
        {
            TotalTime = total;
            LeftTime = left;
            if (LeftTime == 0)
            {
                LeftTime = TotalTime;
            }
        }

        public uint TotalTime
        {
            get; set;
        }

        public uint LeftTime
        {
            get; set;
        }

        public object Tag
        {
            get; set;
        }

        /// <summary>
        /// With 400 ms left, an update of 500 succeeds without subtracting, so LeftTime stays at
        /// 400.
        /// </summary>
        public override void Update(uint elapsedMS)
        {
            if (elapsedMS >= LeftTime)
            {
                Succeed();
                return;
            }
            LeftTime -= elapsedMS;
        }
    }
}
