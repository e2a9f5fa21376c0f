/*
 * Holds a StatusKind on top of Plugin_AbstractData and reports it as terminal only when it is
 * Completed or Failed.
 */
using Calbedex.Plugins.Core.Shared.Models;

internal sealed class StatusHolder : Plugin_AbstractData
{
    public StatusKind GetStatus()
    {
        return this.status;
    }
    public void SetStatus(StatusKind value)
    {
        this.status = value;
    }
    public bool HasTerminalStatus()
    {
        bool isCompleted = this.GetStatus() == StatusKind.Completed;
        bool result;
        if (isCompleted)
        {
            result = true;
        }
        else
        {
            result = (this.GetStatus() == StatusKind.Failed);
        }
        return result;
    }
    private StatusKind status;
}
