/// <summary>Where the runner revives after dying on an obstacle.</summary>
public enum ResurrectionType
{
    默认,
    复活点
}
