/*
 * Thin wrappers over System.IO.File. DeleteFile checks for the file first and leaves an absent
 * path alone.
 */
using System.IO;

namespace ZalleDor
{
    public static class ApplicationPath
    {
        public static bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
