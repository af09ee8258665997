/*
 * Holds downloaded file bytes with the name to save them under.
 */
namespace ExcelToTally
{
    public class DraviViaDownload
    {
        public byte[] Content { get; set; }
        public string FileName { get; set; }
    }
}
