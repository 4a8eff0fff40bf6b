/*
 * Holds one quality row: its ID, a color string and a level.
 */
using UnityEngine;

namespace BRAVANIA.Data
{
    public class QualityItem
    {
        public int ID;	            //ID 
        public string Color;
        public int Level;
    }
}
