/*
 * Parameterless callback returning an int limit, used for recovery bounds.
 */
namespace core.unit
{
    public delegate int GetLimitValue();
}
