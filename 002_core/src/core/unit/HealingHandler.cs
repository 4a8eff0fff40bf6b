/*
 * Event signature for IAttributes.OnHealing, in sender-plus-argument form.
 */
namespace core.unit
{
    public delegate void HealingHandler(object sender, HealingArg e);
}
