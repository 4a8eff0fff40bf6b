namespace BRAVANIA
{
    /// <summary>
    /// Lifts the model to MaxHeight and lets it settle at Height within Duration.
    /// </summary>
    public class MoveModelParam
    {
        public float MaxHeight;
        public float Duration;
        public float Height;
    }
}
