/*
 * Loads a table of ExclusiveEquipCfg records keyed by a UInt16 attribute number, from either a
 * tab-separated text file or a binary octets file, and can convert a loaded text table into that
 * binary form. Load only records the source; RealLoad and the getters read the data on first use.
 * If no file exists under the given name, a second name carrying the table manager's suffix is
 * tried. When the static HasTableAbstract switch is on, binary files begin with a key-to-offset
 * index. GetExclusiveEquipCfg then reads just that index and single records from a file stream
 * kept open until UnInit. Every read and write path clears and reuses the table manager's shared
 * stream os rather than owning a buffer.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using System.IO;
using System.Text;



public  class ExclusiveEquipTable
    {

      /// <summary>
      /// Records loaded so far, ordered by key; in index mode it may hold only the keys fetched one
      /// by one.
      /// </summary>
      SortedDictionary<UInt16,ExclusiveEquipCfg> m_oMapCfg = new SortedDictionary<UInt16,ExclusiveEquipCfg>();
      CTableMgr m_oTableMgr;  //指向回主表的指针
      string m_strFileName;
      /// <summary>
      /// Whichever candidate name actually loaded; CreateOctetsFile writes next to it and per-key
      /// reads use it.
      /// </summary>
      string m_strRealFileName;
      /// <summary>
      /// Set once every record is in memory; guards RealLoad and _RealLoad against reading twice.
      /// </summary>
      bool m_bRealLoad = false;
      bool m_bIsTabFile = false;

      /// <summary>
      /// In-memory form of the binary index: where record data starts in the file, and each key's
      /// offset and size relative to that start.
      /// </summary>
      public class ExclusiveEquipTableAbstract
      {

         public  UInt32 m_dwBeginDataOffset;
         public  SortedDictionary<UInt16,TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt16, TableAbstractOffsetInfo>();
      };

      IFileReader 	m_pFileReader;
        /// <summary>
        /// Opened by _RealLoadTableAbstract and left open so later per-key reads can seek into the
        /// file.
        /// </summary>
        FileStream  m_oFileStream;
        ExclusiveEquipTableAbstract m_oTableAbstract;// _ReadLoadByKey函数里用到
     
        
        /// <summary>
        /// 标记文表是否包含摘要表
        /// </summary>
        public static bool  HasTableAbstract=false;


        /// <summary>
        /// Reads only the index, trying the plain name first and then the suffixed name; succeeds
        /// only for binary files with HasTableAbstract on.
        /// </summary>
        private bool _LoadTableAbstract()
        {
            if( _RealLoadTableAbstract(m_strFileName) )
            {
                m_strRealFileName = m_strFileName;
                return true;
            }

            string strFileName = "";
            // Worked example with suffix "www": "Equip.txt.bytes" becomes "Equip_www.txt.bytes",
            // "Equip.txt" becomes "Equip_www.txt", and "Equip" with no dot becomes "Equip_www".
            int dotpos = m_strFileName.LastIndexOf('.');
            if( dotpos >= 0 )
            {
                 //"*.bytes" 打开 *_www.bytes
                if( m_strFileName.Substring(dotpos + 1) == "bytes" )
                {
                    // For a ".bytes" name the suffix goes before the previous extension instead,
                    // if there is one.
                    int dotpos2 = m_strFileName.Substring(0, dotpos).LastIndexOf('.');
                    if( dotpos2 >= 0 )
                    {
                        dotpos = dotpos2;
                    }
                }



                strFileName = m_strFileName.Substring(0, dotpos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotpos);
            }
            else
            {
                strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if( _RealLoadTableAbstract(strFileName) )
            {
                m_strRealFileName = strFileName;
                return true;
            }

            return false;
        }


      /// <summary>
      /// Full load using the same two-name fallback as _LoadTableAbstract; on success
      /// m_strRealFileName records which name worked.
      /// </summary>
      public bool RealLoad()
      {
          if (_RealLoad(m_strFileName))
          {
              m_strRealFileName = m_strFileName;
              return true;
          }
          else
          {
              string strFileName = "";
              int dotpos = m_strFileName.LastIndexOf('.');
              if (dotpos >= 0)
              {
                  //"*.bytes" 打开 *_www.bytes
                  if (m_strFileName.Substring(dotpos + 1) == "bytes")
                  {
                      int dotpos2 = m_strFileName.Substring(0, dotpos).LastIndexOf('.');
                      if (dotpos2 >= 0)
                      {
                          dotpos = dotpos2;
                      }
                  }



                  strFileName = m_strFileName.Substring(0, dotpos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotpos);
              }
              else
              {
                  strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
              }

              if (_RealLoad(strFileName))
              {
                  m_strRealFileName = strFileName;
                  return true;
              }
          }

         return false;
      }


      /// <summary>
      /// Writes one profiling line to sb, but only after an index has been read; the Total count
      /// comes from the index and Loaded from the records actually in memory.
      /// </summary>
      public  void ProfileLoaded(StringBuilder sb)
      {
          if (m_oTableAbstract == null)
          {
              return;
          }


          if (HasTableAbstract)
          {
              sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count +"\n");
          }
          else
          {
              sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
          }
      }


     /// <summary>
     /// Reads every record from one named file; returns true at once if already loaded, and false
     /// on an empty name so the caller can try the fallback name.
     /// </summary>
     public bool _RealLoad(string strFileName)
      {
          if (m_bRealLoad) return true;
          if (strFileName == "") return false;

          if (!m_bIsTabFile)    // octets file 
          {
              if (!HasTableAbstract)
              {
                  // Without an index the whole binary file is one marshalled map, the same layout
                  // CreateOctetsFile writes when HasTableAbstract is off.
                  COctetsStream os = m_oTableMgr.os;
                  os.Clear();
                  if (m_pFileReader.ReadOctetsFile(strFileName, os) == false)
                  {
                      return false;
                  }

                  try
                  {
                      os.UnMarshal(m_oMapCfg);
                  }
                  catch (System.Exception e)
                  {
                      CLogProcessor.Instance().LOG_CRI("ExclusiveEquipTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                      return false;
                  }

              }
              else
              {
                  try
                  {
                      // With an index, the index is read first to learn where the record data
                      // begins.
                      if (!_RealLoadTableAbstract(strFileName))
                      {
                          return false;
                      }

                      COctetsStream os = m_oTableMgr.os;
                      os.Clear();
                      // The whole data region, from its start to the end of the file, is read into
                      // os in one call.
                      UInt32 dwBufSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                      os.Clear();
                      os.Resize(dwBufSize);
                      if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwBufSize) != dwBufSize)
                      {
                          CLogProcessor.Instance().LOG_CRI("ExclusiveEquipTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                          return false;
                      }

                      // Each record is stored as its key followed by its ExclusiveEquipCfg, the
                      // layout CreateOctetsFile writes per entry.
                      while (!os.eos())
                      {
                          UInt16 key = 0;
                          ExclusiveEquipCfg value = new ExclusiveEquipCfg();
                          os.UnMarshal(ref key);
                          os.UnMarshal(value);

                          // Keys already fetched one at a time by _ReadLoadByKey are kept as they
                          // are; Add would throw on them.
                          if (!m_oMapCfg.ContainsKey(key))
                          {
                              m_oMapCfg.Add(key, value);
                          }

                      }
                  }
                  catch (System.Exception e)
                  {
                      CLogProcessor.Instance().LOG_CRI("ExclusiveEquipTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                      return false;
                  }
              }

              // Every record is now in memory, so the stream kept for per-key reads is closed.
              if (m_oFileStream != null)
              {
                  m_oFileStream.Close();
              }

              m_bRealLoad = true;
              return true;



          }

          else   // txt tab file
          {
          string bufCSV = m_pFileReader.ReadFile(strFileName);
          // Empty or unreadable content counts as failure, which lets RealLoad go on to the
          // suffixed name.
          if (bufCSV == null || bufCSV.Equals(String.Empty)) 
          {
              return false;
          }

              TxtTabFile pTabFile = new TxtTabFile(false);
          if (pTabFile.LoadContent(bufCSV) == false)
          {
              CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
              return false;
          }


          // Key of the record the previous row belonged to; rows with an empty key cell continue
          // that record.
          UInt16 exclusiveequipattrnumber = 0;
          for (int iix = 0; iix < pTabFile.GetRowCount(); iix++)
          {
              String lexclusiveequipattrnumber;
              pTabFile.GetUtf16StringWithoutEmpty(iix, "ExclusiveEquipAttrNumber", "", out lexclusiveequipattrnumber);
              UInt16 ExclusiveEquipAttrNumber = 0;
              pTabFile.GetUInt16(iix, "ExclusiveEquipAttrNumber", 0, out ExclusiveEquipAttrNumber);
              // A blank key on the very first row means the table has no data; this counts as a
              // successful, empty load.
              if (lexclusiveequipattrnumber == "" && iix == 0)
              {
                  m_bRealLoad = true;
                  return true;
              }
              ExclusiveEquipCfg lExclusiveEquipCfg = null;
              // A new record starts on row 0 or when a non-empty key differs from the previous
              // row's key; repeating the same key on consecutive rows continues one record, while
              // a key that comes back later is rejected as a duplicate.
              if ((lexclusiveequipattrnumber != "" && exclusiveequipattrnumber != ExclusiveEquipAttrNumber) || iix == 0)
              {
                  if ((_GetExclusiveEquipCfg(ExclusiveEquipAttrNumber)) != null)
                  {
                      // The reported line is the row index plus 3.
                      CLogProcessor.Instance().LOG_CRI("ExclusiveEquipTable::Load, Error in line {0}, Key '{1}' already exists!", iix + 3, ExclusiveEquipAttrNumber);
                      return false;
                  }


                  lExclusiveEquipCfg = new ExclusiveEquipCfg();
                  lExclusiveEquipCfg.m_wExclusiveEquipAttrNumber = ExclusiveEquipAttrNumber;
                  m_oMapCfg[lExclusiveEquipCfg.m_wExclusiveEquipAttrNumber] = lExclusiveEquipCfg;
              }
              else
              {

                  // Continuation row: the key cell is blank or repeats the previous key, so the
                  // entry goes into the previous record.
                  ExclusiveEquipAttrNumber = exclusiveequipattrnumber;
              }
              // Fetched again so new and continuing rows both end up with the record that the
              // pairs below are added to.
              lExclusiveEquipCfg = _GetExclusiveEquipCfg(ExclusiveEquipAttrNumber);


              bool bNotReadEmpty = false;
              UInt16 costid = 0;
              string costidEmpty;
              // The cell is first read as a string so that an empty cell skips the pair entirely
              // instead of adding an entry with id 0.
              pTabFile.GetUtf16StringWithoutEmpty(iix, "Cost.first", "", out costidEmpty);
              bNotReadEmpty = costidEmpty != "";
              if (bNotReadEmpty)
              {
                  pTabFile.GetUInt16(iix, "Cost.first", 0, out costid);
                  ExclusiveEquipCost lCost = new ExclusiveEquipCost();
                  pTabFile.GetUInt32(iix, "Cost.second.ItemID", 0, out lCost.m_dwItemID);
                  pTabFile.GetUInt16(iix, "Cost.second.ItemCount", 0, out lCost.m_wItemCount);
                  pTabFile.GetInt32(iix, "Cost.second.Gold", 0, out lCost.m_nGold);
                  pTabFile.GetUInt32(iix, "Cost.second.Yuanbao", 0, out lCost.m_dwYuanbao);


                  // Assignment by index, so a repeated cost id within one record keeps the last
                  // row's values.
                  lExclusiveEquipCfg.m_oCost[costid] = lCost;
              }
              // The five attribute columns below follow the same rule: a pair is added only when
              // its ".first" cell is non-empty, and a repeated id overwrites the earlier one.
              UInt16 attrmaxhpid = 0;
              string attrmaxhpidEmpty;
              pTabFile.GetUtf16StringWithoutEmpty(iix, "AttrMaxHP.first", "", out attrmaxhpidEmpty);
              bNotReadEmpty = attrmaxhpidEmpty != "";
              if (bNotReadEmpty)
              {
                  pTabFile.GetUInt16(iix, "AttrMaxHP.first", 0, out attrmaxhpid);
                  AttrChange lAttrMaxHP = new AttrChange();
                  pTabFile.GetUInt32(iix, "AttrMaxHP.second.Weight", 0, out lAttrMaxHP.m_dwWeight);
                  pTabFile.GetInt32(iix, "AttrMaxHP.second.Offset1", 0, out lAttrMaxHP.m_nOffset1);
                  pTabFile.GetInt32(iix, "AttrMaxHP.second.Offset2", 0, out lAttrMaxHP.m_nOffset2);


                  lExclusiveEquipCfg.m_oAttrMaxHP[attrmaxhpid] = lAttrMaxHP;
              }
              UInt16 attrphysicsattackid = 0;
              string attrphysicsattackidEmpty;
              pTabFile.GetUtf16StringWithoutEmpty(iix, "AttrPhysicsAttack.first", "", out attrphysicsattackidEmpty);
              bNotReadEmpty = attrphysicsattackidEmpty != "";
              if (bNotReadEmpty)
              {
                  pTabFile.GetUInt16(iix, "AttrPhysicsAttack.first", 0, out attrphysicsattackid);
                  AttrChange lAttrPhysicsAttack = new AttrChange();
                  pTabFile.GetUInt32(iix, "AttrPhysicsAttack.second.Weight", 0, out lAttrPhysicsAttack.m_dwWeight);
                  pTabFile.GetInt32(iix, "AttrPhysicsAttack.second.Offset1", 0, out lAttrPhysicsAttack.m_nOffset1);
                  pTabFile.GetInt32(iix, "AttrPhysicsAttack.second.Offset2", 0, out lAttrPhysicsAttack.m_nOffset2);


                  lExclusiveEquipCfg.m_oAttrPhysicsAttack[attrphysicsattackid] = lAttrPhysicsAttack;
              }
              UInt16 attrmagicalattackid = 0;
              string attrmagicalattackidEmpty;
              pTabFile.GetUtf16StringWithoutEmpty(iix, "AttrMagicalAttack.first", "", out attrmagicalattackidEmpty);
              bNotReadEmpty = attrmagicalattackidEmpty != "";
              if (bNotReadEmpty)
              {
                  pTabFile.GetUInt16(iix, "AttrMagicalAttack.first", 0, out attrmagicalattackid);
                  AttrChange lAttrMagicalAttack = new AttrChange();
                  pTabFile.GetUInt32(iix, "AttrMagicalAttack.second.Weight", 0, out lAttrMagicalAttack.m_dwWeight);
                  pTabFile.GetInt32(iix, "AttrMagicalAttack.second.Offset1", 0, out lAttrMagicalAttack.m_nOffset1);
                  pTabFile.GetInt32(iix, "AttrMagicalAttack.second.Offset2", 0, out lAttrMagicalAttack.m_nOffset2);


                  lExclusiveEquipCfg.m_oAttrMagicalAttack[attrmagicalattackid] = lAttrMagicalAttack;
              }
              UInt16 attrphysicsdefenceid = 0;
              string attrphysicsdefenceidEmpty;
              pTabFile.GetUtf16StringWithoutEmpty(iix, "AttrPhysicsDefence.first", "", out attrphysicsdefenceidEmpty);
              bNotReadEmpty = attrphysicsdefenceidEmpty != "";
              if (bNotReadEmpty)
              {
                  pTabFile.GetUInt16(iix, "AttrPhysicsDefence.first", 0, out attrphysicsdefenceid);
                  AttrChange lAttrPhysicsDefence = new AttrChange();
                  pTabFile.GetUInt32(iix, "AttrPhysicsDefence.second.Weight", 0, out lAttrPhysicsDefence.m_dwWeight);
                  pTabFile.GetInt32(iix, "AttrPhysicsDefence.second.Offset1", 0, out lAttrPhysicsDefence.m_nOffset1);
                  pTabFile.GetInt32(iix, "AttrPhysicsDefence.second.Offset2", 0, out lAttrPhysicsDefence.m_nOffset2);


                  lExclusiveEquipCfg.m_oAttrPhysicsDefence[attrphysicsdefenceid] = lAttrPhysicsDefence;
              }
              UInt16 attrmagicaldefenceid = 0;
              string attrmagicaldefenceidEmpty;
              pTabFile.GetUtf16StringWithoutEmpty(iix, "AttrMagicalDefence.first", "", out attrmagicaldefenceidEmpty);
              bNotReadEmpty = attrmagicaldefenceidEmpty != "";
              if (bNotReadEmpty)
              {
                  pTabFile.GetUInt16(iix, "AttrMagicalDefence.first", 0, out attrmagicaldefenceid);
                  AttrChange lAttrMagicalDefence = new AttrChange();
                  pTabFile.GetUInt32(iix, "AttrMagicalDefence.second.Weight", 0, out lAttrMagicalDefence.m_dwWeight);
                  pTabFile.GetInt32(iix, "AttrMagicalDefence.second.Offset1", 0, out lAttrMagicalDefence.m_nOffset1);
                  pTabFile.GetInt32(iix, "AttrMagicalDefence.second.Offset2", 0, out lAttrMagicalDefence.m_nOffset2);


                  lExclusiveEquipCfg.m_oAttrMagicalDefence[attrmagicaldefenceid] = lAttrMagicalDefence;
              }
              // Remembers this row's key so the next row can tell whether it starts a new record.
              exclusiveequipattrnumber = lExclusiveEquipCfg.m_wExclusiveEquipAttrNumber;              
          }

          m_bRealLoad = true;
          return true;
          }
      }

      /// <summary>
      /// Only records the source; with bRealLoad false nothing is read and the call always
      /// succeeds.
      /// </summary>
      public bool Load(CTableMgr oTableMgr,IFileReader pFileReader,String strFileName, bool bRealLoad , bool bIsTabFile = true)
      {
          m_oTableMgr = oTableMgr;
          m_strFileName = strFileName;
          m_pFileReader = pFileReader;
          m_bIsTabFile = bIsTabFile;

          return !bRealLoad || RealLoad();
      }

      /// <summary>
      /// Converts a loaded text table to a binary file named after the real file name plus
      /// ".bytes"; fails at once for a binary source.
      /// </summary>
      public  bool CreateOctetsFile()
      {
          if (!m_bIsTabFile)
          {
              return false;
          }

          if (!m_bRealLoad && !RealLoad()) return false;

          if (!HasTableAbstract)
          {

              // Without an index the whole map is marshalled as one block.
              COctetsStream os = m_oTableMgr.os;
              os.Clear();
              os.Marshal(m_oMapCfg);

              FileStream of = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
              of.Write(os.Data(), 0, (int)os.Size());
              of.Flush();
              of.Close();
          }
          else
          {

              // With an index, every record is first marshalled into os while its offset and size
              // are noted.
              ExclusiveEquipTableAbstract tableAbstract = new ExclusiveEquipTableAbstract();
              COctetsStream osDataInfo = m_oTableMgr.os;
              osDataInfo.Clear();
              FileStream fsOut = null;

              foreach (KeyValuePair<UInt16, ExclusiveEquipCfg> pair in m_oMapCfg)
              {
                  TableAbstractOffsetInfo offset = new TableAbstractOffsetInfo();
                  // Offsets are relative to the start of the data region, not to the file; the
                  // reader adds m_dwBeginDataOffset.
                  offset.m_dwOffset = osDataInfo.Size();
                  osDataInfo.Marshal(pair.Key);
                  osDataInfo.Marshal(pair.Value);
                  offset.m_dwSize = osDataInfo.Size() - offset.m_dwOffset;

                  tableAbstract.m_oMapKey2OffsetInfo[pair.Key] = offset;
              }



              {
                  // The header is built in a separate stream because os already holds the record
                  // data.
                  COctetsStream osAll = new COctetsStream();
                  {
                      UInt32 dwBeginDataOffset = 0;


                      // Placeholder for the index length, filled in by Set below.
                      osAll.Marshal(dwBeginDataOffset);
                      {
                          UInt32 dwBeginDataOffsetPos = osAll.Size();

                          // Placeholder for the data start offset, also filled in below.
                          osAll.Marshal(dwBeginDataOffset);
                          

                          foreach (KeyValuePair<UInt16, TableAbstractOffsetInfo> pair in tableAbstract.m_oMapKey2OffsetInfo)
                          {
                              osAll.Marshal(pair.Key);
                              osAll.Marshal(pair.Value.m_dwOffset);
                              osAll.Marshal(pair.Value.m_dwSize);
                          }

                          // The first field gets the header length after that field itself.
                          // Example: if the two entries take 10 bytes each, the header ends at 4 +
                          // 4 + 20 = 28, so this field becomes 24.
                          osAll.Set(dwBeginDataOffsetPos - 4, osAll.Size() - dwBeginDataOffsetPos);
                          // The second field gets the full header length, 28 in that example,
                          // which is where record data begins in the file.
                          osAll.Set(dwBeginDataOffsetPos, osAll.Size());




                          // The record data follows the header directly, so stored offsets plus
                          // the header length give file positions.
                          osAll.PushBack(osDataInfo.Data(), osDataInfo.Size());
                            

                          fsOut = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                          fsOut.Write(osAll.Data(), 0, (int)osAll.Size());
                          fsOut.Flush();
                          fsOut.Close();
                      }
                  }
              }
          }

          return true;
      }


      /// <summary>
      /// Returns the cached record or loads it: a full load for text tables or with the index
      /// switched off, otherwise a read of the index and then of this key's record only; null when
      /// the key does not exist.
      /// </summary>
      public  ExclusiveEquipCfg GetExclusiveEquipCfg(UInt16 key)
       {
           ExclusiveEquipCfg value = null;
              // A key mapped to a null value is treated as missing and goes through loading again.
              if (m_oMapCfg.TryGetValue(key, out value) && value != null)
              {
                  return value;
              }
              if (!HasTableAbstract || m_bIsTabFile)
              {
                  if (m_bRealLoad == false)
                  {
                      if (RealLoad() == false)
                          return null;
                  }
              }
              else
              {
                  if (_LoadTableAbstract() == false)
                  {
                      return null;
                  }

                  TableAbstractOffsetInfo offset = null;
                  // A key absent from the index is not in the file, so no disk read is attempted.
                  if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offset))
                  {
                      return null;
                  }

                  // The result is ignored; if the read fails the key stays absent and the lookup
                  // below returns null.
                  _ReadLoadByKey(m_strRealFileName, key);
              }

                  value = null;
                  m_oMapCfg.TryGetValue(key, out value);
              return value;
           
        }

        /// <summary>
        /// Plain lookup that never triggers loading; used while parsing rows, when loading is
        /// already under way.
        /// </summary>
        private  ExclusiveEquipCfg _GetExclusiveEquipCfg(UInt16 key)
        {
            ExclusiveEquipCfg value = null;
                if (!m_oMapCfg.TryGetValue(key, out value))
                {
                    return null;
                }
            return value;
            
        }
    

      /// <summary>
      /// Forces a full load and returns the live map itself, so a caller's changes reach the table.
      /// </summary>
      public  SortedDictionary<UInt16,ExclusiveEquipCfg> GetAllExclusiveEquipCfg()
          {
          if( !m_bRealLoad && !RealLoad() ) return null;
          return m_oMapCfg;
          }

      /// <summary>
      /// In index mode the count comes from the index without loading any records; otherwise
      /// everything is loaded and the map is counted.
      /// </summary>
      public  UInt32 GetCount()
          {
              
                  if (!HasTableAbstract || m_bIsTabFile)
                  {
                      if (!m_bRealLoad && !RealLoad()) return 0;
                      return (UInt32)m_oMapCfg.Count;
                  }
                  else
                  {
                      if (_LoadTableAbstract() == false)
                      {
                          return 0;
                      }
                      return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
                  }
          }

      public bool  HasRealLoad
      {
           get{ return m_bRealLoad; }
      }

      public  String GetFileName()
      {
          return m_strFileName;
      }
      public  String GetRealFileName()
      {
          return m_strRealFileName;
      }


      /// <summary>
      /// Reads one record from the open stream using its index entry; the caller must have read the
      /// index, and a key already in memory is not read again.
      /// </summary>
      private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
      {
          if (m_oTableAbstract == null)
          {
              return false;
          }

          if (m_oMapCfg.ContainsKey(oKey))
          {
              return true;
          }
          TableAbstractOffsetInfo offset = null;
          if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offset))
          {
              return false;
          }

          try
          {
              COctetsStream os = m_oTableMgr.os;
              os.Clear();
              os.Resize(offset.m_dwSize);

              // File position is the data start plus the record's relative offset; a short read
              // counts as failure.
              if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offset.m_dwOffset), os.Data(), 0, (int)offset.m_dwSize) != offset.m_dwSize)
              {
                  CLogProcessor.Instance().LOG_CRI("ExclusiveEquipTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                  return false;
              }

              ExclusiveEquipCfg value = new ExclusiveEquipCfg();
              // The key stored in the record overwrites oKey, so that stored key is the one
              // inserted into the map.
              os.UnMarshal(ref oKey);
              os.UnMarshal(value);

              m_oMapCfg.Add(oKey, value);


          }
          catch (System.Exception e)
          {
              CLogProcessor.Instance().LOG_CRI("ExclusiveEquipTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
              return false;
          }
          return true;
      }


      /// <summary>
      /// Reads the index from the start of a binary file: a 4-byte length, then the data start
      /// offset, then one key, offset and size triple per record.
      /// </summary>
      private bool _RealLoadTableAbstract(string strFilePath)
      {
          // Once parsed the index is kept, so later calls return true without touching the file.
          if (m_oTableAbstract != null)
          {
              return true;
          }

          // Text tables and tables with the switch off have no index.
          if (!HasTableAbstract)
          {
              return false;
          }

          if (m_bIsTabFile)
          {
              return false;
          }


          if (strFilePath == "")
          {
              return false;
          }

          try
          {
              COctetsStream os = m_oTableMgr.os;
              os.Clear();
              // The stream is kept in a field because per-key reads need it after this method
              // returns.
              m_oFileStream = m_pFileReader.OpenFile(strFilePath);
              if (m_oFileStream == null)
              {
                  return false;
              }

              // 4 bytes
              UInt32 dwBufSize = 0;
              // The header sits at file position 0.
              UInt32 dwBeginDataOffset = dwBufSize;

              // 读取摘要开始位置
              ExclusiveEquipTableAbstract lTableAbstract = new ExclusiveEquipTableAbstract();
              os.Clear();
              os.Resize(4);
              if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginDataOffset, os.Data(), 0, 4) != 4)
              {
                  CLogProcessor.Instance().LOG_CRI("ExclusiveEquipTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                  return false;
              }

              dwBufSize = 0;
              os.UnMarshal(ref dwBufSize);
              os.Clear();
              os.Resize(dwBufSize);
              // The index body starts right after the 4-byte length field.
              if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginDataOffset + 4, os.Data(), 0, (int)dwBufSize) != dwBufSize)
              {
                  CLogProcessor.Instance().LOG_CRI("ExclusiveEquipTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                  return false;
              }

              // The first value in the body is where record data begins.
              os.UnMarshal(ref lTableAbstract.m_dwBeginDataOffset);

              // The rest of the body is read as entries until os is used up; a repeated key makes
              // Add throw, and the whole index read fails.
              while (!os.eos())
              {
                  UInt16 key = 0;
                  TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();
                  os.UnMarshal(ref key);
                  os.UnMarshal(ref value.m_dwOffset);
                  os.UnMarshal(ref value.m_dwSize);
                  lTableAbstract.m_oMapKey2OffsetInfo.Add(key, value);
              }

              // Assigned only after a full parse, so a failure leaves the index null and a later
              // call tries again.
              m_oTableAbstract = lTableAbstract;
          }
          catch (System.Exception e)
          {
              CLogProcessor.Instance().LOG_CRI("ExclusiveEquipTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
              return false;
          }

          return true;
      }

      /// <summary>
      /// Releases the stream kept open for per-key reads, through the same reader that opened it.
      /// </summary>
      public void UnInit()
      {
          if (m_oFileStream != null)
          {
              m_pFileReader.CloseFile(m_oFileStream);
              m_oFileStream = null;
          }
      }

      /// <summary>
      /// Null until an index has been read.
      /// </summary>
      public  ExclusiveEquipTableAbstract TableAbstract
      {
          get { return m_oTableAbstract; }
      }


};
