/// <summary>
/// Three water quality tiers; a higher value means higher quality.
/// </summary>
public enum WaterQuality
{
    High = 2,
    Medium = 1,
    Low = 0,
}
