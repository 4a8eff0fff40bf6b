/*
 * Reads one named column from a row of a tab-text table into an EffectItem, pairing it with a
 * given attribute type, and appends that item to the caller's list.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
	public class EffectItem
	{
		public EAttribute nAttrType;
		public UInt32 dwEffectValue;

		public EffectItem()
		{

		}
		public EffectItem(EAttribute nAttr, UInt32 dwValue)
		{
			nAttrType = nAttr;
			dwEffectValue = dwValue;
		}
	}
	
	public class EffectDataReader
	{
		static public void ReadAttr(TxtTabFile table, int nLineNum, List<EffectItem> oList,
		                                  string strAttr, EAttribute nAttrType)
		{
			EffectItem oItem = new EffectItem();
			oItem.nAttrType = nAttrType;
			// The value is written straight into the item's field through the out parameter.
			table.GetUInt32(nLineNum, strAttr, 0, out oItem.dwEffectValue);

			oList.Add(oItem);
		}
	}

}
