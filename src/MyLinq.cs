/*
 * Provides hand-written LINQ-style extensions for filtering, counting, ordering, maximum and
 * minimum. MyOrderBy and MyOrderByDescending copy the source into a new list and sort it with
 * NewSort. NewSort compares selector values by their runtime type; for any other type it walks the
 * value's public properties until one differs. A caller-supplied list of property names flips the
 * direction of those properties only. The Max and Min overloads scan once and seed from the first
 * element, so their fixed defaults appear only for empty input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class MyLinq
{
    #region 扩展Where

    /// <summary>
    /// Returns a new list of the items for which func is true, in source order, enumerating the
    /// source once.
    /// </summary>
    public static List<T> MyWhere<T>(this IEnumerable<T> ylist, Func<T, bool> func)
    {
        List<T> newList = new List<T>();
        foreach (var item in ylist)
        {
            if (func(item))
            {
                newList.Add(item);
            }
        }
        return newList;
    }
    #endregion

    /// <summary>
    /// A null lists gives an empty list rather than throwing. OrderByDescList names properties of a
    /// compound key to reverse; for example, func returning new { Age, Name } with ["Name"] sorts
    /// ascending by Age, then descending by Name.
    /// </summary>
    public static List<T> MyOrderBy<T>(this IEnumerable<T> lists, Func<T, object> func, List<string> OrderByDescList = null)
    {
        List<T> newList = new List<T>();
        if (lists != null)
        {
            newList.AddRange(lists);
            // List.Sort is not stable, so items that compare equal may change their relative
            // order.
            newList.Sort((X, Y) => { return NewSort(func, X, Y, true, OrderByDescList); });
        }
        else
        {
            newList = new List<T>();
        }
        return newList;

    }

    /// <summary>
    /// Here the whole result is reversed, so properties named in OrderByList are flipped twice and
    /// end up ascending.
    /// </summary>
    public static List<T> MyOrderByDescending<T>(this IEnumerable<T> lists, Func<T, object> func, List<string> OrderByList = null)
    {
        List<T> newList = new List<T>();
        if (lists != null)
        {
            newList.AddRange(lists);
            newList.Sort((X, Y) => { return NewSort(func, X, Y, false, OrderByList); });
        }
        else
        {
            newList = new List<T>();
        }
        return newList;

    }
    /// <param name="ACE"> 升序为true -- OrderBy / 降序 false -- OrderByDescending</param>
    private static int NewSort<T>(Func<T, object> func, T X, T Y, bool ACE, List<string> OrderByDescList = null)
    {
        // A value's type is chosen from Xd alone and Yd is cast to match, so func must return
        // non-null values of one type for every item.
        int flag = 0;
        var Xd = func(X);
        var Yd = func(Y);
        if (typeof(string) == Xd.GetType())
        {
            //　回传值小于 0， x 小于 y。
            //回传值等于 0， x 等于 y。
            //回传值大于 0， x 大于 y。
            flag = string.Compare(Xd.ToString(), Yd.ToString());
        }
        else if (typeof(DateTime) == Xd.GetType())
        {
            flag = DateTime.Compare((DateTime)Xd, (DateTime)Yd);
        }
        else if (typeof(bool) == Xd.GetType())
        {
            flag = ((bool)Xd).CompareTo((bool)Yd);
        }
        else if (typeof(int) == Xd.GetType())
        {
            flag = ((int)Xd).CompareTo((int)Yd);
        }
        else if (typeof(long) == Xd.GetType() || typeof(short) == Xd.GetType() || typeof(byte) == Xd.GetType() || Xd.GetType().IsEnum)
        {
            // Math.Sign reduces CompareTo to -1, 0 or 1 so the direction flips below can recognise
            // the result.
            flag = Math.Sign(((IComparable)Xd).CompareTo(Yd));
        }
        else if (typeof(decimal) == Xd.GetType() || typeof(float) == Xd.GetType() || typeof(double) == Xd.GetType())
        {
            // Floating values are converted to decimal before comparing; for example, 2.5f against
            // 2.25 gives 1.
            flag = decimal.Compare(Convert.ToDecimal(Xd), Convert.ToDecimal(Yd));
        }
        else
        {
            // Other types are compared property by property in the order GetProperties returns
            // them, and the first difference decides.
            foreach (var item in Xd.GetType().GetProperties())
            {
                var xd = item.GetValue(Xd, null);
                var yd = item.GetValue(Yd, null);
                if (xd == null || yd == null)
                {
                    // A null sorts before any non-null value, and two nulls count as equal so the
                    // loop moves to the next property.
                    flag = xd == null ? (yd == null ? 0 : -1) : 1;
                }
                else if (typeof(string) == xd.GetType())
                {
                    flag = string.Compare(xd.ToString(), yd.ToString());
                }
                else if (typeof(DateTime) == xd.GetType())
                {
                    flag = DateTime.Compare((DateTime)xd, (DateTime)yd);
                }
                else if (typeof(bool) == xd.GetType())
                {
                    flag = ((bool)xd).CompareTo((bool)yd);
                }
                else if (typeof(int) == xd.GetType())
                {
                    flag = ((int)xd).CompareTo((int)yd);
                }
                else if (typeof(long) == xd.GetType() || typeof(short) == xd.GetType() || typeof(byte) == xd.GetType() || xd.GetType().IsEnum)
                {
                    flag = Math.Sign(((IComparable)xd).CompareTo(yd));
                }
                else if (typeof(decimal) == xd.GetType() || typeof(float) == xd.GetType() || typeof(double) == xd.GetType())
                {
                    flag = decimal.Compare(Convert.ToDecimal(xd), Convert.ToDecimal(yd));
                }
                // Properties of types not handled above leave flag at 0, so they are skipped and
                // never decide the order.
                if (flag != 0)
                {
                    // The name check flips this property's result before the overall direction is
                    // applied at the end.
                    if (OrderByDescList != null && OrderByDescList.Contains(item.Name)) { flag = flag == 1 ? -1 : flag == -1 ? 1 : 0; }
                    break;
                }
            }
        }
        //如果为降序的话 反转传出的值
        if (!ACE) { flag = flag == 1 ? -1 : flag == -1 ? 1 : 0; }
        return flag;
    }

    #region 扩展Max()
    public static int MyMax<T>(this IEnumerable<T> lists, Func<T, int> func)
    {
        // Flag makes the first element seed the result, so -999 is returned only for an empty
        // sequence; for example, -5 then -2 yields -2.
        int result = -999;
        bool Flag = true;
        foreach (var value in lists)
        {
            var item = func(value);
            if (item >= result || Flag) { result = item; }
            if (Flag) { Flag = false; }
        }
        return result;
    }

    /// <summary>
    /// Same first-element seeding as the int overload, and an empty sequence returns -999.
    /// </summary>
    public static double MyMax<T>(this IEnumerable<T> lists, Func<T, double> func)
    {
        bool Flag = true;
        double result = -999;
        foreach (var value in lists)
        {
            var item = func(value);
            if (item >= result || Flag) { result = item; }
            if (Flag) { Flag = false; }
        }
        return result;
    }
    /// <summary>
    /// The decimal overload follows the same seeding, and an empty sequence returns -999.
    /// </summary>
    public static decimal MyMax<T>(this IEnumerable<T> lists, Func<T, decimal> func)
    {
        bool Flag = true;
        decimal result = new decimal(-999);
        foreach (var value in lists)
        {
            var item = func(value);
            if (item >= result || Flag) { result = item; }
            if (Flag) { Flag = false; }
        }
        return result;
    }
    /// <summary>
    /// The float overload also seeds from the first element, and an empty sequence returns -999.
    /// </summary>
    public static float MyMax<T>(this IEnumerable<T> lists, Func<T, float> func)
    {
        bool Flag = true;
        float result = -999;
        foreach (var value in lists)
        {
            var item = func(value);
            if (item >= result || Flag) { result = item; }
            if (Flag) { Flag = false; }
        }
        return result;
    }
    #endregion

    #region 扩展Min()
    public static int MyMin<T>(this IEnumerable<T> lists, Func<T, int> func)
    {
        // The first element always replaces the 0 seed, so 0 comes back only for an empty
        // sequence; for example, 3 then 7 yields 3.
        int result = 0;
        bool Flag = true;
        foreach (var value in lists)
        {
            var item = func(value);
            if (item <= result || Flag) { result = item; }
            if (Flag) { Flag = false; }
        }
        return result;
    }
    /// <summary>
    /// Same seeding as the int overload, and an empty sequence returns 0.
    /// </summary>
    public static double MyMin<T>(this IEnumerable<T> lists, Func<T, double> func)
    {
        bool Flag = true;
        double result = 0;
        foreach (var value in lists)
        {
            var item = func(value);
            if (item <= result || Flag) { result = item; }
            if (Flag) { Flag = false; }
        }
        return result;
    }
    /// <summary>
    /// The decimal overload seeds from the first element too, and an empty sequence returns 0.
    /// </summary>
    public static decimal MyMin<T>(this IEnumerable<T> lists, Func<T, decimal> func)
    {
        bool Flag = true;
        decimal result = new decimal(0);
        foreach (var value in lists)
        {
            var item = func(value);
            if (item <= result || Flag) { result = item; }
            if (Flag) { Flag = false; }
        }
        return result;
    }
    /// <summary>
    /// The float overload seeds the same way, and an empty sequence returns 0.
    /// </summary>
    public static float MyMin<T>(this IEnumerable<T> lists, Func<T, float> func)
    {
        bool Flag = true;
        float result = 0;
        foreach (var value in lists)
        {
            var item = func(value);
            if (item <= result || Flag) { result = item; }
            if (Flag) { Flag = false; }
        }
        return result;
    }
    #endregion

    #region redis扩展Count()
    /// <summary>
    /// Counts the items for which func is true in a single pass, and an empty sequence gives 0.
    /// </summary>
    public static int Count<T>(this IEnumerable<T> ylist, Func<T, bool> func)
    {
        int Count = 0;
        foreach (var item in ylist)
        {
            if (func(item))
            {
                Count += 1;
            }
        }
        return Count;
    }
    #endregion
}
