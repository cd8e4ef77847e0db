/*
 * Declares an empty class with no members inside a region.
 */
using UnityEngine;

#region MyRegion

public class BaseData
{
}

#endregion
