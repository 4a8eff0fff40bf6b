using UnityEngine;

namespace BRAVANIA.Data
{
    public class Table
    {
        /// <summary>
        /// Column names in file order; the position of a name here is its column index in
        /// m_dataArray.
        /// </summary>
        private string[] m_keyArray;
        private string[,] m_dataArray;
        public Table() { }
        /// <summary>
        /// Matching is linear, exact and case-sensitive. Header names are compared exactly as
        /// split, while data cells are trimmed.
        /// </summary>
        private int GetKeyIndex(string key)
        {
            for (int i = 0; i < m_keyArray.Length; ++i)
                if (m_keyArray[i] == key)
                    return i;

            return -1;
        }
        public bool BuildTable(string[] content)
        {
            m_keyArray = content[1].Split('\t');
            if (m_keyArray.Length == 0)
            {
                Logger.LogError("Read table error, key line is invalid");
                return false;
            }

            // The row count is the number of lines minus the two header lines, so 5 lines give 3
            // rows.
            m_dataArray = new string[content.Length - 2, m_keyArray.Length];

            for (int j = 2; j < content.Length; j++)
            {
                string[] row = content[j].Split('\t');
                // Every data line must split into exactly as many cells as the header, so a
                // missing or extra tab fails the whole table.
                if (row.Length != m_keyArray.Length)
                {
                    Logger.LogError("Read table error, key and data is not match");
                    return false;
                }

                for (int k = 0; k < row.Length; k++)
                {
                    m_dataArray[j - 2, k] = row[k].Trim();
                }
            }

            return true;
        }

        public int RowCount
        {
            get
            {
                // Returns zero until BuildTable has filled the data.
                if (m_dataArray == null)
                    return 0;

                return m_dataArray.GetLength(0);
            }
        }

        public string GetString(int row, string key)
        {
            if (row >= RowCount || row < 0)
            {
                Logger.LogError("Read table error, invalid row number: " + row);
                return string.Empty;
            }

            int keyIndex = this.GetKeyIndex(key);
            if (keyIndex == -1)
            {
                Logger.LogError("Read table error, no this key: " + key);
                return string.Empty;
            }

            return m_dataArray[row, this.GetKeyIndex(key)];
        }

        /// <summary>
        /// Reads the cell as an int, so "0" or an empty cell is false and any other number is true.
        /// Text such as "true" makes int.Parse throw.
        /// </summary>
        public bool GetBool(int row, string key)
        {
            return System.Convert.ToBoolean(GetInt(row, key));
        }

        public ushort GetUShort(int row, string key)
        {
            string value = GetString(row, key);
            if (value == string.Empty)
                return 0;

            return ushort.Parse(value);
        }
        public int GetInt(int row, string key)
        {
            string value = GetString(row, key);
            if (value == string.Empty)
                return 0;

            // A non-numeric cell throws FormatException from int.Parse.
            return int.Parse(value);
        }

        public float GetFloat(int row, string key)
        {
            string value = GetString(row, key);
            if (value == string.Empty)
                return 0;

            return float.Parse(value);
        }

        public Vector2 GetVector2(int row, string key)
        {
            string value = GetString(row, key);
            if (value == string.Empty)
                return Vector2.zero;

            // The first and last characters are dropped as brackets before splitting on commas, so
            // "(1,2)" gives (1, 2). A wrong number of parts returns zero.
            string[] values = value.Substring(1, value.Length - 2).Split(',');
            if (values.Length != 2)
                return Vector2.zero;

            return new Vector2(float.Parse(values[0]), float.Parse(values[1]));
        }

        public Vector3 GetVector3(int row, string key)
        {
            string value = GetString(row, key);
            if (value == string.Empty)
                return Vector3.zero;

            // For example, "(1,2.5,3)" is trimmed to "1,2.5,3" and becomes (1, 2.5, 3).
            string[] values = value.Substring(1, value.Length - 2).Split(',');
            if (values.Length != 3)
                return Vector3.zero;

            return new Vector3(float.Parse(values[0]), float.Parse(values[1]), float.Parse(values[2]));
        }
        public Vector4 GetVector4(int row, string key)
        {
            string value = GetString(row, key);
            if (value == string.Empty)
                return Vector4.zero;

            string[] values = value.Substring(1, value.Length - 2).Split(',');
            if (values.Length != 4)
                return Vector4.zero;

            return new Vector4(float.Parse(values[0]), float.Parse(values[1]), float.Parse(values[2]), float.Parse(values[3])); 
        }

    }
}
