/// <summary>
/// Holds an unsigned offset and size as two public fields.
/// </summary>
public class TableAbstractOffsetInfo
{
    public TableAbstractOffsetInfo()
    {
    }

    /// <summary>
    //////////////////////////
    /// member variable
    //////////////////////////
    /// </summary>
    public uint m_dwOffset;
    public uint m_dwSize;
}
