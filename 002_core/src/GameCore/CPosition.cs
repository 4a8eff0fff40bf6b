/*
 * Stores a unit's position vector and facing angle, and measures squared distances to other
 * points, either over all three axes or over X and Z only.
 */
namespace GameCore
{
    public class CPosition
    {
        private FloatVector3 m_poPos = new FloatVector3();

        /// <summary>
        /// Squared ground distance that ignores height: from (0, 0) to (3, 4) on X and Z gives 25.
        /// Squared values sort in the same order as real distances.
        /// </summary>
        public float DistanceToIgnoreYSQR(FloatVector3 pos)
        {
            return (((this.m_poPos.m_fX - pos.m_fX) * (this.m_poPos.m_fX - pos.m_fX)) + ((this.m_poPos.m_fZ - pos.m_fZ) * (this.m_poPos.m_fZ - pos.m_fZ)));
        }

        public float DistanceToSQR(FloatVector3 pos)
        {
            return ((((this.m_poPos.m_fX - pos.m_fX) * (this.m_poPos.m_fX - pos.m_fX)) + ((this.m_poPos.m_fY - pos.m_fY) * (this.m_poPos.m_fY - pos.m_fY))) + ((this.m_poPos.m_fZ - pos.m_fZ) * (this.m_poPos.m_fZ - pos.m_fZ)));
        }

        public override string ToString()
        {
            return ("[" + this.m_poPos.m_fX + ", " + this.m_poPos.m_fZ + "]");
        }

        /// <summary>
        /// The getter returns the stored vector itself, so edits made through it move the position
        /// directly.
        /// </summary>
        public FloatVector3 Coordinate
        {
            get
            {
                return this.m_poPos;
            }
            set
            {
                this.m_poPos = value;
            }
        }

        public float FaceTo { get; set; }
    }
}
