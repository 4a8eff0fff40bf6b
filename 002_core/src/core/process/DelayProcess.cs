/*
 * Counts a remaining time down by the elapsed milliseconds scaled by Speed, and reports success
 * through Succeed once it reaches MinTime. Update and the LeftTime setter both clamp the value at
 * MinTime before calling Succeed, and the setter also caps it at TotalTime.
 */
namespace core.process
{
    /// <summary>
    /// 延时进程，用于延时变化
    /// </summary>
    public class DelayProcess : Process
    {
        private int leftTime;

        /// <summary>
        /// 按照给定的时间来延时
        /// </summary>
        /// <param name="total">总时间,max</param>
        /// <param name="left">剩余时间</param>
        /// <param name="min">min</param>
        public DelayProcess(int total, int left, int min, float speed)
        {
            this.TotalTime = total;
            // Assigned to the field directly, so the starting value skips the clamping that the
            // LeftTime setter does.
            this.leftTime = left;
            this.MinTime = min;
            this.Speed = speed;
            this.PassedTime = 0;
            this.Tag = null;
        }

        public DelayProcess()
        { }

        /// <summary>
        /// 总时间
        /// </summary>
        public int TotalTime
        {
            get;
            set;
        }

        /// <summary>
        /// 剩余时间
        /// </summary>
        public int LeftTime
        {
            get
            {
                return leftTime;
            }
            set
            {
                leftTime = value;
                if (leftTime > this.TotalTime)
                {
                    leftTime = this.TotalTime;
                }
                else if (leftTime <= this.MinTime)
                {
                    leftTime = this.MinTime;
                    this.Succeed();
                }
            }
        }
        
        /// <summary>
        /// 最小时间
        /// </summary>
        public int MinTime
        {
            get;
            set;
        }

        /// <summary>
        /// 速度
        /// </summary>
        public float Speed
        {
            get;
            set;
        }

        /// <summary>
        /// 已经度过的时间
        /// </summary>
        public uint PassedTime
        {
            get;
            set;
        }

        /// <summary>
        /// 额外的信息
        /// </summary>
        public object Tag
        {
            get;
            set;
        }

        public override void Update(uint elapsedMS)
        {
            // Fractions are truncated: 10 ms at speed 0.05 gives 0, and nothing moves. With left
            // 500, min 0 and speed 2, Update(100) leaves 300 with PassedTime 200; a later
            // Update(200) reaches -100, which is clamped to 0, and Succeed runs.
            int delta = (int)(elapsedMS * this.Speed);
            this.PassedTime += (uint)delta;
            this.leftTime -= delta;
            if (leftTime <= this.MinTime)
            {
                leftTime = this.MinTime;
                this.Succeed();
            }
        }
    }
}
