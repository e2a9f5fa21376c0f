/*
 * Wraps the base ExecuteTimed in a stopwatch. It passes the elapsed milliseconds, pzx()'s result
 * and the context's qcq name to the static TimingReported hook.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Xml.Linq;

internal class TimingInterceptor : bkp
{
    public static Action<string, string, double> TimingReported;
    public static Action<MethodBase, Exception, string> ErrorReported;

    protected override XElement ExecuteTimed(bkp.bkz context)
    {
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            return base.ExecuteTimed(context);
        }
        finally
        {
            stopwatch.Stop();
            // A failure inside the reporting hook goes to ErrorReported when that is set.
            // Otherwise it is rethrown wrapped in an ArgumentException, which replaces any
            // exception or return value from the timed call.
            try
            {
                TimingReported?.Invoke(pzx(), context.qcq.Name.ToString(), stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                if (ErrorReported == null)
                {
                    throw new ArgumentException(StringTable.GetString(-260609142), exception);
                }

                ErrorReported.Invoke(MethodBase.GetCurrentMethod(), exception, StringTable.GetString(-260609048));
            }
        }
    }
}
