/*
 * Splits comma-separated text and parses each piece into a new int array assigned to res.
 */
using System;
using UnityEngine;

public class ConfigTools
{
    public static void StrToIntArry(string data, ref int[] res)
    {
        string[] strArry = data.Split(',');
        res = new int[strArry.Length];
        for (int i = 0; i < strArry.Length; i++)
        {
            // Empty or non-numeric pieces make int.Parse throw.
            res[i] = int.Parse(strArry[i]);
        }
    }
}
