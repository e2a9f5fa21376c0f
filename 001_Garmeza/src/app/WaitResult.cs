/// <summary>
/// Why waiting for a process (ProcessRunner.WaitForProcess) stopped before the process ended on its own:
/// not at all (None), it exited early, it used too much memory, or it ran out of time.
/// </summary>
public enum WaitResult
{
    None,
    ExitedEarly,
    Memory,
    Time,
    TimedOut
}
