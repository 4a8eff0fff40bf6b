// Part of the game-server stand-in: the file reader its CTableMgr reads the shipped tables' text form with (the client
// host packs the app's tables with it too). Plain files by their full path.
using System.IO;
using OBBENOR;

namespace GameServer
{
    public class CTextFileReader : IFileReader
    {
        public string ReadFile(string strFilePath) { return File.Exists(strFilePath) ? File.ReadAllText(strFilePath) : string.Empty; }
        public bool ReadOctetsFile(string strFilePath, IOctetsStream roOctetsStream) { return false; }
        public FileStream OpenFile(string strFilePath) { return null; }
        public int ReadFile(FileStream oFile, int nOffset, byte[] aBuf, int nFrom, int nLen) { return 0; }
        public void CloseFile(FileStream oFile) { }
    }
}
