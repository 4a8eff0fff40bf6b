/*
 * Holds one shared copy of the scene's walk grid and ground origin. It turns XZ points or screen
 * points into ground positions using raycasts against the Scene layer, falling back to a flat
 * plane at GroundLevelY. SetMapData must be called before DebugShow, which draws the blocked cells
 * from that grid.
 */
using UnityEngine;
using BRAVANIA;

namespace BRAVANIA
{
    public class SceneUtility
    {
        /// <summary>
        /// Grid cells per meter; each cell is 1/m_density meters wide.
        /// </summary>
        private int m_density;
        private float GroundLevelY;
        private float GroundStartX;
        private float GroundStartZ;
        /// <summary>
        /// Grid indexed [x, z]: the first dimension is m_width along X and the second is m_height
        /// along Z. False marks the cells DebugShow outlines.
        /// </summary>
        private bool[,] m_crossMap;
        private int m_width;
        private int m_height;
        public static readonly SceneUtility Instance = new SceneUtility();
        private SceneUtility() { }
        /// <summary>
        /// 储存地图数据
        /// </summary>
        public void SetMapData(bool[,] mapData, int gridNumPerMeter, float groundStartX, float groundLevelY, float groundStartZ)
        {
            m_crossMap = mapData;
            m_width = mapData.GetLength(0);
            m_height = mapData.GetLength(1);
            m_density = gridNumPerMeter;
            GroundLevelY = groundLevelY;
            GroundStartX = groundStartX;
            GroundStartZ = groundStartZ;
        }

        /// <summary>
        /// XZ to XYZ
        /// </summary>
        public Vector3 GetGroundPosition(float x, float z)
        {
            // Casts down from y = 50 for 100 units, so only ground between heights 50 and -50 is
            // found. The first hit returned is used; with no hit, the fallback plane height is
            // used.
            RaycastHit[] raycastHits = Physics.RaycastAll(new Vector3(x, 50.0f, z), Vector3.down, 100, 1 << LayerMask.NameToLayer("Scene"));
            foreach (RaycastHit raycastHit in raycastHits)
            {
                return new Vector3(x, raycastHit.point.y, z);
            }
            return new Vector3(x, GroundLevelY, z);
        }

        /// <summary>
        /// The ground point (x, z) under a screen point: where the ray hits the Scene layer, else
        /// where it meets the plane at GroundLevelY. False when the ray does not go down.
        /// </summary>
        public bool GetScreenPointRaycast(Vector3 screenPoint, out Vector2 groundPoint)
        {
            groundPoint = Vector2.zero;
            Ray ray = Camera.main.ScreenPointToRay(screenPoint);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Scene")))
            {
                groundPoint = new Vector2(hit.point.x, hit.point.z);
                return true;
            }
            if (ray.direction.y >= 0.0f)
            {
                return false;
            }
            // Ray-plane intersection with distance t = (GroundLevelY - origin.y) / direction.y;
            // for example, origin y 10, plane 0 and direction y -0.5 give t = 20. The check above
            // keeps direction.y negative, so t is positive and there is no division by zero.
            Vector3 point = ray.origin + ray.direction * ((GroundLevelY - ray.origin.y) / ray.direction.y);
            groundPoint = new Vector2(point.x, point.z);
            return true;
        }

        /// <summary>
        /// 校验技能释放
        /// </summary>
        public bool IsMoveable(float rateX, float rateZ)
        {
            return true;
        }

        public void DebugShow()
        {
            // Outlines each false cell as a square at GroundLevelY. With density 2 the step is
            // 0.5, so cell (3, 1) spans x from GroundStartX+1.5 to GroundStartX+2.0.
            // Debug.DrawLine lasts one frame by default, so this must be called every frame to
            // keep the lines visible.
            float step = 1.0f / m_density;
            for (int z = 0; z < m_height; z++)
            {
                for (int x = 0; x < m_width; x++)
                {
                    if (!m_crossMap[x, z])
                    {
                        Vector3 start = new Vector3(GroundStartX + x * step, GroundLevelY, GroundStartZ + z * step);
                        Vector3 end = new Vector3(GroundStartX + x * step + step, GroundLevelY, GroundStartZ + z * step);
                        Debug.DrawLine(start, end, Color.black);
                        start = new Vector3(GroundStartX + x * step, GroundLevelY, GroundStartZ + z * step);
                        end = new Vector3(GroundStartX + x * step, GroundLevelY, GroundStartZ + z * step + step);
                        Debug.DrawLine(start, end, Color.black);
                        start = new Vector3(GroundStartX + x * step + step, GroundLevelY, GroundStartZ + z * step + step);
                        end = new Vector3(GroundStartX + x * step, GroundLevelY, GroundStartZ + z * step + step);
                        Debug.DrawLine(start, end, Color.black);
                        start = new Vector3(GroundStartX + x * step + step, GroundLevelY, GroundStartZ + z * step + step);
                        end = new Vector3(GroundStartX + x * step + step, GroundLevelY, GroundStartZ + z * step);
                        Debug.DrawLine(start, end, Color.black);
                    }
                }
            }
        }
    }
}
