/*
 * Loads one record from an indexed binary file, using the offset and size stored in the table
 * index, and adds it to the shared cache so later lookups skip the file.
 */
using System;
using OBBENOR;

public partial class EliteMatchDamageReward
{
    private bool _ReadLoadByKey(string strFilePath, EEliteMatchType oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        // An entry that is already cached counts as loaded.
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo oOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oOffsetInfo.m_dwSize);
            // The read starts at the data begin offset plus the record's relative offset, on the
            // stream that the index loader opened; reading fewer bytes than the recorded size
            // fails the load.
            if (m_pFileReader.ReadFile(m_oFileStream, (Int32)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset),
                os.Data(), 0, (Int32)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("EliteMatchDamageReward::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            EliteMatchRankReward Value = new EliteMatchRankReward();
            // The stored key is read back into oKey; if it names a type that is already cached,
            // Add throws and the catch logs the failure.
            os.UnMarshal(ref oKey);
            os.UnMarshal(Value);
            m_oMapCfg.Add(oKey, Value);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("EliteMatchDamageReward::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}

        return true;
    }
}
