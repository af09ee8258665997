/*
 * Inherits Cost_centre_multiple_manager and changes nothing, so it keeps all of that class's
 * settings.
 */
namespace ExcelToTally
{
    public class Cost_centre_2_manager : Cost_centre_multiple_manager
    {
    }
}
