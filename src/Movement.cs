/*
 * Plain data record for one movement from an old raw key to a new raw key, with its reason, time,
 * customer and ID.
 */
using System;

namespace ExcelToTally
{

  public class Movement
  {
    public string OldRawKey { get; set; }
    public string NewRawKey { get; set; }
    public string MovementReason { get; set; }
    public DateTime MovementOn { get; set; }
    public Guid CustomerID { get; set; }
    public Guid MovementID { get; set; }
  }
}
