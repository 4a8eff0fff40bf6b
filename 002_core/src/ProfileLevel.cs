/// <summary>
/// Profiling levels a protocol returns from GetProfileLevel; the net server processor dumps the
/// protocols whose level it is set to profile.
/// </summary>
public static class ProfileLevel
{
    public const ushort Level_0 = 0;
    public const ushort Level_3 = 3;
}
