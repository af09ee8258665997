/*
 * Sets up a Multiple_task_2_manager as the Multiple_simple account type, with ColumnCount 20 and
 * SetReceiveData(false).
 */
using System.Web.Script.Serialization;

namespace ExcelToTally
{
    public class Multiple_simple_manager : Multiple_task_2_manager
    {
        public Multiple_simple_manager()
        {
            ColumnCount = 20;
            SetReceiveData(false);
            this.AccountType = AccountType.Multiple_simple;
        }
    }
}
