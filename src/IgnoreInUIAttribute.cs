/*
 * Attribute that can be placed only on fields; it stores an optional reason, which is empty when
 * the constructor gets no argument.
 */
namespace ExcelToTally
{
    using System;

    [AttributeUsage(AttributeTargets.Field)]
    public class IgnoreInUIAttribute : Attribute
    {
        private string reason;

        public string Reason
        {
            get
            {
                return this.reason;
            }

            set
            {
                this.reason = value;
            }
        }

        public IgnoreInUIAttribute(string reason = "")
        {
            this.Reason = reason;
        }
    }
}
