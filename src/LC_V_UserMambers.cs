/*
 * Plain record with no logic; System is imported only for the DateTime RegisterDate.
 */
using System;

public class LC_V_UserMambers
{
	public LC_V_UserMambers()
	{
	}

    public int Id { get; set; }

    public string NickName { get; set; }

    public string HeadIcon { get; set; }

    public DateTime RegisterDate { get; set; }

    public string Telephone { get; set; }

    public int Grade { get; set; }
}
