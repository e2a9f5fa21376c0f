/*
 * Event data reporting success and cancellation flags.
 */
using System;

internal sealed class StateChangedEventArgs : EventArgs {
    public bool IsSuccess;
    public bool IsCancelled;
}
