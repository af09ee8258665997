namespace ExcelToTally
{
    /// <summary>
    /// The customer service's answer to a call that can be refused with a reason, such as
    /// WebClientManager.Movement: whether it was accepted, what it returned and why not.
    /// </summary>
    public class Result
    {
        public bool IsValid { get; set; }

        /// <summary>
        /// What the call returned; a ClientModel for Movement.
        /// </summary>
        public object Data { get; set; }

        public string Message { get; set; }
    }
}
