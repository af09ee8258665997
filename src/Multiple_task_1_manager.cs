/*
 * Declares a journal converter that adds nothing beyond Journal_manager.
 */
namespace ExcelToTally
{
    #region Multiple_task_1_manager

    public class Multiple_task_1_manager : Journal_manager
    {
        public Multiple_task_1_manager()
        {
        }
    }

    #endregion
}
