/*
 * List subclass that adds a last-item accessor and comma-joined text output, with Parse turning
 * such text back into integers; "1,2,3" becomes three items.
 */
namespace BRAVANIA{
	using System;
	using System.Collections.Generic;
    [Serializable]
	public class MyList<T> : List<T>
	{
        public MyList()
		{
		}
		
        public T Back(){
		    // Throws on an empty list because the index becomes -1.
		    return this[Count - 1];
		}
		
        public override string ToString()
		{
            string str = string.Empty;
            if (Count == 0)
                return str;
		    str += this[0].ToString();
		    for (int i = 1; i < Count; i++)
		    {
                str += string.Format(",{0}", this[i].ToString());
		    }
            return str;
		}
		
        public static MyList<int> Parse(string str)
		{
            MyList<int> list = new MyList<int>();
            // Null or empty text yields an empty list, but an empty part, as in "1,,2", makes
            // int.Parse throw.
            if(string.IsNullOrEmpty(str))
                return list;
            string[] strArray = str.Split(',');
            for (int i = 0; i < strArray.Length; i++)
            {
                list.Add(int.Parse(strArray[i]));
            }
            return list;
		}
    }	
}
