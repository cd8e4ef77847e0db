/// <summary>
/// Plain data record with no logic, pairing a Grade with two price-and-effective-year pairs and a
/// Title.
/// </summary>
public class LC_T_MoneyGradePrice
{
	public LC_T_MoneyGradePrice()
	{

    }

    public int Id { get; set; }

    public int Grade { get; set; }

    public int FirstPrice { get; set; }

    public int FirstEffectiveYear { get; set; }

    public int SecondPrice { get; set; }

    public int SecondEffectiveYear { get; set; }

    public string Title { get; set; }
}
