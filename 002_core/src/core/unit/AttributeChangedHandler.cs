/*
 * Event signature for IAttributes.OnAttributeChanged, in sender-plus-argument form.
 */
namespace core.unit
{
    public delegate void AttributeChangedHandler(object sender, AttributeChangedArg e);
}
