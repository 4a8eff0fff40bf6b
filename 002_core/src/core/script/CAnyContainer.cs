/*
 * Ordered, string-keyed dictionary for script values. Two parallel lists hold keys and values at
 * matching indexes, and every key is stored and matched as key.ToString(). Lookups are linear
 * scans, insertion order is kept, and Remove deletes at the same index in both lists so they stay
 * aligned. The IConvertible members ignore keys and convert the first stored value of a suitable
 * type, throwing InvalidCastException when none fits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using core.utility;

namespace core.script
{
    public class CAnyContainer : IDictionary, IConvertible
    {
        private List<string> keys = new List<string>();
        private List<object> values = new List<object>();

        /// <summary>
        /// The getter returns null for a missing key; the setter overwrites an existing key or
        /// appends a new one. Keys 1 and "1" are the same entry, and a null key throws
        /// NullReferenceException from ToString.
        /// </summary>
        public object this[object key]
        {
            get
            {
                for (int i = 0; i < keys.Count; ++i)
                {
                    if (keys[i] == key.ToString())
                    {
                        return values[i];
                    }
                }
                return null;
            }
            set
            {
                for (int i = 0; i < keys.Count; ++i)
                {
                    if (keys[i] == key.ToString())
                    {
                        values[i] = value;
                        return;
                    }
                }
                keys.Add(key.ToString());
                values.Add(value);
            }
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the internal list itself, so changes made through it change the container.
        /// </summary>
        public ICollection Keys
        {
            get { return (ICollection)keys; }
        }

        public ICollection Values
        {
            get { return (ICollection)values; }
        }

        public int Count
        {
            get { return keys.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        /// <summary>
        /// Goes through the indexer, so a duplicate key replaces the value instead of throwing.
        /// </summary>
        public void Add(object key, object value)
        {
            this[key] = value;
        }

        public void Clear()
        {
            keys.Clear();
            values.Clear();
        }

        public bool Contains(object key)
        {
            return keys.Contains(key.ToString());
        }

        /// <summary>
        /// Writes DictionaryEntry items starting at index; the array needs room for Count entries
        /// from there.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            for (int i = 0; i < keys.Count; ++i)
            {
                array.SetValue(new DictionaryEntry(keys[i], values[i]), index + i);
            }
        }

        /// <summary>
        /// Enumerates a ListDictionary snapshot, so changes made after this call are not seen; keys
        /// are unique, so building the snapshot never adds a duplicate.
        /// </summary>
        public IDictionaryEnumerator GetEnumerator()
        {
            System.Collections.Specialized.ListDictionary entries = new System.Collections.Specialized.ListDictionary();
            for (int i = 0; i < keys.Count; ++i)
            {
                entries.Add(keys[i], values[i]);
            }
            return entries.GetEnumerator();
        }

        public TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }

        public void Remove(object key)
        {
            int n = keys.IndexOf(key.ToString());
            if (n >= 0)
            {
                keys.RemoveAt(n);
                values.RemoveAt(n);
            }
        }

        /// <summary>
        /// Returns the first value, in insertion order, that is a T, whatever its key. Example:
        /// stored values 3 and true give true for To&lt;bool&gt;.
        /// </summary>
        public T To<T>()
        {
            for (int i = 0; i < values.Count; ++i)
            {
                if (values[i] is T)
                {
                    return (T)values[i];
                }
            }
            throw new InvalidCastException("Cannot cast to bool");
        }

        /// <summary>
        /// Takes the first value IsNumber accepts and converts it with Convert.ChangeType, which
        /// throws OverflowException when the number does not fit T, for example 300 as sbyte.
        /// </summary>
        public T ToNumber<T>()
        {
            for (int i = 0; i < values.Count; ++i)
            {
                if (values[i].IsNumber())
                {
                    return (T)Convert.ChangeType(values[i], typeof(T));
                }
            }
            throw new InvalidCastException("Cannot cast to bool");
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            return To<bool>();
        }

        public byte ToByte(IFormatProvider provider)
        {
            return To<byte>();
        }

        public char ToChar(IFormatProvider provider)
        {
            return To<char>();
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            return To<DateTime>();
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return ToNumber<decimal>();
        }

        public double ToDouble(IFormatProvider provider)
        {
            return ToNumber<double>();
        }

        public short ToInt16(IFormatProvider provider)
        {
            return ToNumber<short>();
        }

        public int ToInt32(IFormatProvider provider)
        {
            return ToNumber<int>();
        }

        public long ToInt64(IFormatProvider provider)
        {
            return ToNumber<long>();
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            return ToNumber<sbyte>();
        }

        public float ToSingle(IFormatProvider provider)
        {
            return ToNumber<float>();
        }

        public string ToString(IFormatProvider provider)
        {
            return To<string>();
        }

        /// <summary>
        /// Matches on exact runtime type, so a stored int is not returned for a request of long.
        /// </summary>
        public object ToType(Type conversionType, IFormatProvider provider)
        {
            for (int i = 0; i < values.Count; ++i)
            {
                if (values[i].GetType() == conversionType)
                {
                    return Convert.ChangeType(values[i], conversionType);
                }
            }
            throw new InvalidCastException("Cannot cast to bool");
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            return ToNumber<ushort>();
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return ToNumber<uint>();
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return ToNumber<ulong>();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
