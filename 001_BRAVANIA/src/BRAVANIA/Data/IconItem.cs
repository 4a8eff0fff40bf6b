/*
 * Holds one icon row: its ID, the atlas name and the icon name.
 */
using UnityEngine;

namespace BRAVANIA.Data
{
    public class IconItem
    {
        public int ID;	            //ID 
        public string Atlas;	        //Atlas
        public string Name;
    }
}
