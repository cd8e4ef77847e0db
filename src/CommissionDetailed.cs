/*
 * Plain data holder for one commission entry: remark, time, decimal amount and a Boolean IsAdd
 * flag.
 */
using System;

public class CommissionDetailed
{
    public String Remarks { get; set; }
    public DateTime CreateTime { get; set; }
    public decimal Commission { get; set; }
    public Boolean IsAdd { get; set; }
}
