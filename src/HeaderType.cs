/*
 * Two header layouts: one column per field, or one column per GST rate.
 */
namespace ExcelToTally
{
    public enum HeaderType
    {
        ColumnPerField,
        ColumnPerGstRate
    }
}
