/*
 * Stores a rectangle as four float edges. They are set through the four-argument constructor or
 * SetValue, and the parameterless constructor starts every edge at zero.
 */
namespace GameCore
{
    public class CRectAngle
    {
        public float m_fLeft;
        public float m_fTop;
        public float m_fRight;
        public float m_fBottom;

        public CRectAngle(float fLeft, float fTop, float fRight, float fBottom)
        {
            m_fLeft = fLeft;
            m_fTop = fTop;
            m_fRight = fRight;
            m_fBottom = fBottom;
        }

        public CRectAngle()
        {
            m_fLeft = 0f;
            m_fTop = 0f;
            m_fRight = 0f;
            m_fBottom = 0f;
        }

        /// <summary>
        /// Overwrites all four edges in place, so an existing instance can be reused without
        /// allocating another.
        /// </summary>
        public void SetValue(float fLeft, float fTop, float fRight, float fBottom)
        {
            m_fLeft = fLeft;
            m_fTop = fTop;
            m_fRight = fRight;
            m_fBottom = fBottom;
        }
    }
}
