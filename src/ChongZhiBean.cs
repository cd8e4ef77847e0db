/*
 * Holds one top-up option parsed from the GetYuanBaoList reply and shown as a tile.
 */
using UnityEngine;

public class ChongZhiBean
{
    public int Id { get; set; }
    public string Title { get; set; }
    public int Number { get; set; }
    public int Price { get; set; }
    public string Remarks { get; set; }
    public string Icon { get; set; }
}
