/*
 * Holds one guild message row: a type key and its display text.
 */
using UnityEngine;

namespace BRAVANIA.Data
{
    public class DynamicMsgItem
    {
        public string Key;	            //Key
        public string Desc;	        //描述
    }
}
