namespace BRAVANIA
{
    /// <summary>
    /// Camera spiral: target yaw and distance, and the times to move in, hold and move back.
    /// </summary>
    public class SpiralParam
    {
        public float AngleY;
        public float Distance;
        public float NearDuration;
        public float HoldDuration;
        public float FarDuration;
    }
}
