/*
 * Enumerates Android push channels; members after the explicit 1 take 2 and 3.
 */
using UnityEngine;

public enum AndroidPushChannle
{
    无=0,
    小米=1,
    QiHoo,
    三星,
    
}
