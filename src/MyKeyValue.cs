/*
 * Generic mutable pair holding one key and one value.
 */
using UnityEngine;


public class MyKeyValue<T, TValue>
{
    /// <summary> 键 </summary>
    public T Key { get; set; }
    /// <summary>  值  </summary>
    public TValue Value { get; set; }
}
