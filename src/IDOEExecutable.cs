/// <summary>
/// Anything a DOE manager can start: it reports its start and stop to its Source.
/// </summary>
public interface IDOEExecutable
{
    /// <summary>
    /// The manager to tell; managers set it before they start the executable.
    /// </summary>
    DOEAbstractManager Source { get; set; }
}
