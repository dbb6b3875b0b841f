/// <summary>
/// Counts the executables it started and is told when each of them starts and stops.
/// </summary>
public interface DOEAbstractManager
{
    void DOEStoped(IDOEExecutable executable);

    void DOEStarted(IDOEExecutable executable);

    /// <summary>
    /// The executable now reports to another manager; implementations count it as stopped.
    /// </summary>
    void ManagerOfDOEExecutableChanged(IDOEExecutable executable);
}
