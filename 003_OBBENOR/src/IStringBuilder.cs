/*
 * Collects values of many primitive types, and CData objects, as text in one StringBuilder; each
 * Marshal call appends and returns this, so calls can be chained. Alongside the text it keeps a
 * variable filter: a dotted path whose current level is moved by MoveFront and MoveBack and tested
 * by IsInFilter. It also holds a read position, used by eof and _SkipBlank, and a stored "marshal
 * set count".
 */
using System.Collections.Generic;
using System.Text;

namespace OBBENOR
{
    /// <summary>
    /// Derived classes supply Create to produce a new builder of their own type.
    /// </summary>
    public abstract class IStringBuilder
    {
        private StringBuilder m_pData = new StringBuilder();

        /// <summary>
        /// Read cursor into the text; eof compares it with the text length, and Clear resets it.
        /// </summary>
        private uint m_dwCurReadPos;
        /// <summary>
        /// Starts at uint.MaxValue; this class only stores and returns it.
        /// </summary>
        private uint m_dwMarshalSetCount;
        private bool m_bFilterMode;
        private List<string> m_oVecVariableFilter = new List<string>();
        /// <summary>
        /// Index of the filter level for the next name to test. MoveBack can make it negative and
        /// MoveFront can pass the last level, and IsInFilter accepts every name in both cases.
        /// </summary>
        private int m_nCurFilterPos;
        public IStringBuilder()
        {
            m_dwMarshalSetCount = uint.MaxValue;
            m_dwCurReadPos = 0;

            m_nCurFilterPos = 0;
            m_bFilterMode = false;
        }
        public abstract IStringBuilder Create();

        public void Clear()
        {
            // Empties the text and rewinds the cursor; the filter state and the marshal set count
            // are kept.
            m_pData.Length = 0;
            m_dwCurReadPos = 0;

        }
        public uint Size()
        {
            return (uint)m_pData.Length;
        }

        public IStringBuilder Marshal(char val)
        {
            m_pData.Append(val);
            return this;
        }

        public IStringBuilder Marshal(byte val)
        {
            // Numbers and bool are appended as their text, so a byte of 65 adds "65", and bool
            // adds "True" or "False". float and double are formatted with the current culture.
            m_pData.Append(val);
            return this;
        }

        public IStringBuilder Marshal(sbyte val)
        {
            m_pData.Append(val);
            return this;
        }

        public IStringBuilder Marshal(CData pData)
        {
            // CData writes itself through its MarshalString, and whatever that returns is passed
            // back to the caller.
            return pData.MarshalString(this);
        }
        public IStringBuilder Marshal(short val)
        {
            m_pData.Append(val);
            return this;
        }

        public IStringBuilder Marshal(ushort val)
        {
            m_pData.Append(val);
            return this;
        }

        public IStringBuilder Marshal(int val)
        {
            m_pData.Append(val);
            return this;
        }

        public IStringBuilder Marshal(uint val)
        {
            m_pData.Append(val);
            return this;
        }

        public IStringBuilder Marshal(long val)
        {
            m_pData.Append(val);
            return this;
        }

        public IStringBuilder Marshal(ulong val)
        {
            m_pData.Append(val);
            return this;
        }

        public IStringBuilder Marshal(bool val)
        {
            m_pData.Append(val);
            return this;
        }

        public IStringBuilder Marshal(float val)
        {
            m_pData.Append(val);
            return this;
        }

        public IStringBuilder Marshal(double val)
        {
            m_pData.Append(val);
            return this;
        }

        public IStringBuilder Marshal(string val)
        {
            m_pData.Append(val);
            return this;
        }
        public bool eof()
        {
            return m_dwCurReadPos >= m_pData.Length;
        }

        public override string ToString()
        {
            return m_pData.ToString();
        }
        public uint GetMarshalSetCount()
        {
            return m_dwMarshalSetCount;
        }
        public void SetMarshalSetCount(uint val)
        {
            m_dwMarshalSetCount = val;
        }

        /// <summary>
        /// Splits the trimmed, lower-cased path on dots, one level per segment, and restarts at
        /// level 0. For example, " A.b|C.* " gives levels "a", "b|c" and "*". A null argument
        /// throws on Trim.
        /// </summary>
        public void SetVariableFilterMode(string strVariableFilter1)
        {

            var strVariableFilter = strVariableFilter1;
            m_oVecVariableFilter.Clear();
            strVariableFilter = strVariableFilter.Trim().ToLower();
            string[] vec = strVariableFilter.Split('.');
            for (int i = 0; i < vec.Length; i++)
            {
                m_oVecVariableFilter.Add(vec[i]);
            }
            m_bFilterMode = true;
            m_nCurFilterPos = 0;

            return;
        }
        public bool IsFilterMode()
        {
            return m_bFilterMode;
        }
        public void CancelVariableFilterMode()
        {
            m_bFilterMode = false;
        }
        public void MoveFront()
        {
            m_nCurFilterPos++;
        }

        public void MoveBack()
        {
            m_nCurFilterPos--;
        }
        /// <summary>
        /// Outside filter mode no name matches. At the current level, "*", an empty segment, or any
        /// '|' alternative equal to the trimmed, lower-cased name matches. For example, with levels
        /// "a", "b|c", "*" at level 1, "C" matches and "d" does not.
        /// </summary>
        public bool IsInFilter(string strVaribaleName1)
        {
            if (!m_bFilterMode)
                return false;
            var strVaribaleName = strVaribaleName1.ToLower().Trim();

            if (m_nCurFilterPos < 0)
                return true;

            if (m_nCurFilterPos >= m_oVecVariableFilter.Count)
                return  true;

            if (m_oVecVariableFilter[m_nCurFilterPos] == "*" || m_oVecVariableFilter[m_nCurFilterPos] == "")
                return true;
            var vec = m_oVecVariableFilter[m_nCurFilterPos].Split('|');
            for (uint i = 0; i < vec.Length; i++)
            {
                if (vec[i] == "*" || vec[i] == "" || vec[i] == strVaribaleName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Moves the cursor past spaces, tabs and newlines only; '\r' and other whitespace stop it,
        /// as does the end of the text.
        /// </summary>
        private void _SkipBlank()
        {
            while (m_dwCurReadPos < m_pData.Length)
            {
                var ch = m_pData[(int)m_dwCurReadPos];
                if (ch != ' ' && ch != '\t' && ch != '\n')
                    break;
                m_dwCurReadPos++;
            }
        }

        public string c_str()
        {
            return m_pData.ToString();
        }
    }
}
