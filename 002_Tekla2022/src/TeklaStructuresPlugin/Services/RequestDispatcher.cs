/// <summary>
/// Wraps DispatcherBase with fixed-priority send helpers and with Run overloads that clear the
/// outputs, start a run, collect into a Matrix or a ResultTable, and end the run.
/// </summary>
internal sealed class RequestDispatcher : DispatcherBase
{
    internal void Dispatch(PointList points, DispatchPriority priority, bool wait)
    {
        DispatchPoints(points, priority, wait);
    }

    public void Commit(ChangeSet changes)
    {
        CommitChanges(changes);
    }

    internal void Enqueue(Matrix matrix, DispatchPriority priority, bool wait)
    {
        EnqueueMatrix(matrix, priority, wait);
    }

    public void Send(Matrix matrix)
    {
        Enqueue(matrix, DispatchPriority.Normal, false);
    }

    public void SendAndWait(Matrix matrix)
    {
        Enqueue(matrix, DispatchPriority.Normal, true);
    }

    public void SendUrgent(Matrix matrix)
    {
        Enqueue(matrix, DispatchPriority.Urgent, false);
    }

    /// <summary>
    /// Outputs are cleared first, so nothing from an earlier run remains. An exception from
    /// BeginRun or from collection is swallowed as Succeeded = false, so EndRun still runs.
    /// </summary>
    public bool Run(AnalysisModel model, BoundaryMode mode, Matrix results, Matrix extra)
    {
        results.Clear();
        extra.Clear();
        try
        {
            BeginRun(model, mode);
            CollectResults(results, extra);
        }
        catch
        {
            Succeeded = false;
        }
        EndRun();
        return Succeeded;
    }

    public bool Run(AnalysisModel model, BoundaryMode mode, Matrix results)
    {
        // Passes an empty Matrix as the extra output, which the caller never sees.
        return Run(model, mode, results, new Matrix(0));
    }

    public bool Run(AnalysisModel model, BoundaryMode mode, ResultTable table, Matrix extra)
    {
        table.Reset();
        extra.Clear();
        // Set before BeginRun and not reset here.
        CollectingTable = true;
        try
        {
            BeginRun(model, mode);
            CollectTable(table, extra);
        }
        catch
        {
            Succeeded = false;
        }
        EndRun();
        return Succeeded;
    }

    public bool Run(AnalysisModel model, BoundaryMode mode, ResultTable table)
    {
        return Run(model, mode, table, new Matrix(0));
    }
}
