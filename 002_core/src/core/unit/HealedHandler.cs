/*
 * Event signature for IAttributes.OnHealed, in sender-plus-argument form.
 */
namespace core.unit
{
    public delegate void HealedHandler(object sender, HealedArg e);
}
