/*
 * One role's growth values, one int per EAttribute slot, tagged with RoleID.
 */
namespace GameCore
{
    public class AttributeGrowItem
    {
        public uint RoleID;
        public int[] AttributeGrowValue;

        public AttributeGrowItem()
        {
        }
    }
}
