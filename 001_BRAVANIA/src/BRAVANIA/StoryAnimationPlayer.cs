namespace BRAVANIA
{
    /// <summary>
    /// Plays the animation effects of a story role; the role's model is loaded as its child.
    /// </summary>
    public class StoryAnimationPlayer : AnimationPlayer
    {
    }
}
