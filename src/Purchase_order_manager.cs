/*
 * Adds nothing to Sales_order_manager; purchase orders use its conversion unchanged.
 */
using System.Windows.Forms;

namespace ExcelToTally
{
    public class Purchase_order_manager : Sales_order_manager
    {
    }
}
