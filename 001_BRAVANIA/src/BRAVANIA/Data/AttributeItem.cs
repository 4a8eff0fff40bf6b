/*
 * Holds one attribute row's display settings. The copy constructor copies every field into a new
 * instance, and since all fields are value types or strings, editing the copy leaves the source
 * unchanged.
 */
using UnityEngine;

namespace BRAVANIA.Data
{
    public class AttributeItem
    {
        public int ID;	            //ID
        public string Name;	        //属性名
        public bool isTenThousandPresent;//是否以万分比显示
        public bool isShowInAttributeWindow;//是否在属性窗显示
        public bool isOffensive;//是否是攻击类型
        public string iconName;//图标名称

        public AttributeItem() { }
        //复制属性
        public AttributeItem(AttributeItem item)
        {
            ID = item.ID;
            Name = item.Name;
            isTenThousandPresent = item.isTenThousandPresent;
            isShowInAttributeWindow = item.isShowInAttributeWindow;
            isOffensive = item.isOffensive;
            iconName = item.iconName;
        }
    }
}
