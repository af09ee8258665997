/*
 * Choices for a duplicate upload; Cancel is zero and is therefore the default.
 */
namespace ExcelToTally
{
    public enum DuplicateUploadChoice
    {
        Cancel,
        UploadAnyway,
        ContactSupport,
        OpenEarlierResult
    }
}
