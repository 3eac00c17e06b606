/*
 * Enumerates award kinds with explicit values 0, 1 and 2.
 */
using UnityEngine;

public enum AwardType
{
    无=0,
    钻石=1,
    金币=2,
}
