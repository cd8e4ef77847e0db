/*
 * Plain data holder that pairs a total and a remaining decimal amount with creation and expiry
 * times and a title.
 */
using System; 
public class LC_T_Money
{
    public DateTime CreateTime { get; set; }
    public DateTime ExpireTime { get; set; }
    public decimal AllMoney { get; set; }
    public decimal RemainMoney { get; set; }
    public string Title { get; set; }
}
