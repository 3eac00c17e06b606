/*
 * Reads server-configured parameters by key through GMGSDK, with one typed getter per value type;
 * each getter passes the caller's default straight to the SDK.
 */
using UnityEngine;

namespace ServerLib_SERVERDATA
{
	public class ServerData_GP : IServerData
	{
		public bool GetBoolParam(string key, bool defaultVal)
		{
            return GMGSDK.GetServerParamB(key, defaultVal);
		}

		public int GetIntParam(string key, int deaultVal)
		{
            return GMGSDK.GetServerParamI(key, deaultVal);
		}

		public float GetFloatParam(string key, float deaultVal)
		{
            return GMGSDK.GetServerParamF(key, deaultVal);
		}

		public string GetStringParam(string key, string defaultVal)
		{
            return GMGSDK.GetServerParamS(key, defaultVal);
		}
	}
}
