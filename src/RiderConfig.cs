/*
 * Serializable config that holds a single server URL string.
 */
using UnityEngine;
using System;

[Serializable]
public class RiderConfig {

	public string mServerURL;
}
