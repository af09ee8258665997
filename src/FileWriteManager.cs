/*
 * Small text-file helpers: Write creates the target folder and overwrites the file, returning true
 * or throwing; TryWrite logs failures as warnings and returns false; Read returns an empty string
 * when the file is missing or unreadable.
 */
using System;
using System.IO;

namespace ExcelToTally
{
    public class FileWriteManager
    {
        public static bool Write(string text, string path)
        {
            var folderPath = Path.GetDirectoryName(path);
            if (!Directory.Exists(folderPath)) { Directory.CreateDirectory(folderPath); }

            File.WriteAllText(path, text);

            return true;
        }

        public static bool TryWrite(string text, string path)
        {
            try
            {
                return Write(text, path);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"Failed to write file at: {path}", LogLevel.Warning);
                return false;
            }
        }

        public static string Read(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    return File.ReadAllText(path);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"Failed to read file: {path}", LogLevel.Warning);
            }

            // A missing file, a failed read and an empty file all return the same empty string, so
            // callers cannot tell them apart.
            return string.Empty;
        }
    }
}
