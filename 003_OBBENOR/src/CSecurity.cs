/*
 * Abstract base for encryption transforms: subclasses implement the three Update overloads on
 * octets or byte arrays, while SetParameter, GetParameter and Final default to doing nothing, and
 * Final returns its argument unchanged.
 */
using System;

namespace OBBENOR
{
    public abstract class CSecurity{
    	/* 加密函数 */
        // 对一段n字节的块加密
        public abstract COctets Update(ref COctets o);
        
        public abstract void Update(byte[] pData,UInt32 dwBeginIndex,UInt32 dwLen);
        
        // 对一段n字节的块加密，可以跟final一起用
        public abstract void Update(byte[] pData,UInt32 dwLen);
        /* 设置或取得参数 */
        public virtual void SetParameter(COctets o)
        {
        }

        public virtual void GetParameter(ref COctets o)
        {
        }
        // 输出最后n字节的块
        public virtual COctets Final(ref COctets o)
        {
            return o;
        }
    }
}
