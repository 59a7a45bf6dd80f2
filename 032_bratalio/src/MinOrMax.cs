namespace bratalio;

/// <summary>Identifies value part of the point within the domain: minimal or maximal.</summary>
public enum MinOrMax
{
    /// <summary>Minimal.</summary>
    Min,
    /// <summary>Maximal.</summary>
    Max
}
