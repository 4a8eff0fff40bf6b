/*
 * Event signature for IAttributes.OnAttributeChanging, in sender-plus-argument form.
 */
namespace core.unit
{
    public delegate void AttributeChangingHandler(object sender, AttributeChangingArg e);
}
