/// <summary>Which camera setting an obstacle's recorder applies when it is met.</summary>
public enum CameraParamType
{
    无,
    替换,
    恢复
}
