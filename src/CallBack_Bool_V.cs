/*
 * Declares a parameterless delegate that returns a bool, marked Serializable through the System
 * namespace.
 */
using System;

[Serializable]
public delegate bool CallBack_Bool_V();
