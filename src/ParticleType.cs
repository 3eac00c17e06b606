/// <summary>
/// Particle kinds; the only member has value 0.
/// </summary>
public enum ParticleType
{
    无
}
