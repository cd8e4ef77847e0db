/*
 * Plain data holder for a user's money figures. All amounts are decimal, alongside a grade, an
 * expiry time and a first-grade flag, with no logic.
 */
using System; 
public class UserMyMoney
{ 
    public int Grade { get; set; }
    public decimal CanMoney { get; set; }
    public decimal FrozenMoney { get; set; }
    public decimal TotalTackMoney { get; set; }
    public decimal TeamSpend { get; set; }
    public decimal TeamReward { get; set; }
    public decimal CanNotMoney { get; set; }
    public decimal AllMoney { get; set; }
    public decimal LimitMoney { get; set; }
    public DateTime ExpireTime { get; set; }
    public bool IsFirstGrade { get; set; }
    public decimal FrozenTeamMoney { get; set; }
 
}
