namespace BRAVANIA
{
    /// <summary>
    /// A hit reaction (down, fly, float): the present to play, its loop time, total time and lift.
    /// </summary>
    public class ThreeStageParam
    {
        public int PresentID;
        public float ActionTime;
        public float Duration;
        public float Height;
    }
}
