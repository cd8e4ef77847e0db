/// <summary>
/// One VIP plan entry with an integer price, a title and a month count.
/// </summary>
public class VipDataBean
{
    public int Id { get; set; }
    public int Price { get; set; }
    public string Title { get; set; }
    public int Months { get; set; }
}
