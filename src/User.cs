/*
 * Wraps an existing avatar's identity in a player record that adds seat, score, readiness, IP and
 * tag state.
 */
using System.Collections.Generic;

public class User:BasicAvatar
{
    /// <summary>
    /// Copies only name, uid, IconLink and PersonalRoomCardCount from ava, so AllSpecialTag starts
    /// null until assigned.
    /// </summary>
    public User(BasicAvatar ava)
    {
        this.name = ava.name;
        this.uid = ava.uid;
        this.IconLink = ava.IconLink;
        this.PersonalRoomCardCount = ava.PersonalRoomCardCount;
    }

    public int SeatID { get; set; }

    public int ServerSeatID { get; set; }
    public List<specialMJTag> AllSpecialTag { get;set; }
    public int Score { get; set; }
    public bool IsReady { get; set; }
    public string IP { get; set; }
    public bool IsTing { get; set; }
    public int AlreadyAddScore { get; set; }
}
