// Stand-in for the native unzip plugin lzip, handing on to System.IO.Compression. The archive is a file, or the
// bytes in FileBuffer when given. decompress_File answers 1 on success, -1 when the archive can't be opened, -2
// when its entries can't be read, -3 when an entry can't be written; progress[0] counts the files written.
using System;
using System.IO;
using System.IO.Compression;

public class lzip
{
    private static ZipArchive Open(string zipArchive, byte[] FileBuffer)
    {
        Stream s = FileBuffer != null ? new MemoryStream(FileBuffer) : File.OpenRead(zipArchive);
        try
        {
            return new ZipArchive(s, ZipArchiveMode.Read);
        }
        catch
        {
            s.Dispose();
            throw;
        }
    }

    // The number of files (not folders) in the archive, or -1 when it can't be read.
    public static int getTotalFiles(string zipArchive, byte[] FileBuffer = null)
    {
        try
        {
            using (ZipArchive zip = Open(zipArchive, FileBuffer))
            {
                int count = 0;
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (entry.Name.Length > 0)
                        count++;
                }
                return count;
            }
        }
        catch (Exception)
        {
            return -1;
        }
    }

    public static int decompress_File(string zipArchive, string outPath, int[] progress, byte[] FileBuffer = null)
    {
        ZipArchive zip;
        try
        {
            zip = Open(zipArchive, FileBuffer);
        }
        catch (Exception)
        {
            return -1;
        }
        using (zip)
        {
            string root = Path.GetFullPath(outPath);
            System.Collections.ObjectModel.ReadOnlyCollection<ZipArchiveEntry> entries;
            try
            {
                entries = zip.Entries;
            }
            catch (Exception)
            {
                return -2;
            }
            foreach (ZipArchiveEntry entry in entries)
            {
                try
                {
                    string target = Path.Combine(root, entry.FullName);
                    if (entry.Name.Length == 0)
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
                catch (Exception)
                {
                    return -3;
                }
                if (progress != null && progress.Length > 0)
                    progress[0]++;
            }
        }
        return 1;
    }
}
