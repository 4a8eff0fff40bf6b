namespace OBBENOR
{
    /// <summary>
    /// A loaded table file; TxtTabFile is the text form.
    /// </summary>
    public interface ITabFile
    {
    }
}
