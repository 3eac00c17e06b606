// Stands in for the publisher's SDK: ServerLib's remote-config contract (ServerData_GP implements it).
public interface IServerData
{
    bool GetBoolParam(string key, bool defaultVal);
    int GetIntParam(string key, int defaultVal);
    float GetFloatParam(string key, float defaultVal);
    string GetStringParam(string key, string defaultVal);
}
