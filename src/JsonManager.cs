/*
 * Reads and writes objects as JSON files with JavaScriptSerializer, optionally passing the text
 * through SecurityEngine encryption; a file must be read with the same useEncryption flag it was
 * written with. Read and TryWrite turn failures into a logged warning and a default or false
 * result, while Write lets exceptions reach the caller.
 */
using System;
using System.IO;
using System.Text;
using System.Web.Script.Serialization;

namespace ExcelToTally
{
    public class JsonManager
    {
        public static T Read<T>(string path, bool useEncryption = false)
        {
            try
            {
                if (File.Exists(path))
                {
                    var fileContent = File.ReadAllText(path);
                    var jsonString = useEncryption ? SecurityEngine.Decrypt(fileContent, true) : fileContent;
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    return serializer.Deserialize<T>(jsonString);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"Failed to deserialize JSON from: {path}", LogLevel.Warning);
            }
            // A missing file returns default(T) without logging; only a failed read, decryption or
            // parse is logged.
            return default(T);
        }

        public static bool Write<T>(T t, string path, bool useEncryption = false)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var jsonString = serializer.Serialize(t);
            var fileData = useEncryption ? SecurityEngine.Encrypt(jsonString, true) : jsonString;

            var folderPath = Path.GetDirectoryName(path);
            if (!Directory.Exists(folderPath)) Directory.CreateDirectory(folderPath);

            WriteTextFile(path, fileData);

            return true;
        }

        private static void WriteTextFile(string filePath, string content)
        {
            using (var stream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read))
            {
                // OpenOrCreate keeps an existing file, so truncating it to zero stops shorter
                // content from leaving the old file's tail behind.
                stream.SetLength(0);

                // UTF-8 without a byte order mark, set to throw on invalid characters rather than
                // replace them.
                using (var writer = new StreamWriter(stream, new UTF8Encoding(false, true)))
                {
                    writer.Write(content);
                }
            }
        }

        public static bool TryWrite<T>(T t, string path, bool useEncryption = false)
        {
            try
            {
                return Write(t, path, useEncryption);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"Failed to write file at: {path}", LogLevel.Warning);
                return false;
            }
        }
    }
}
