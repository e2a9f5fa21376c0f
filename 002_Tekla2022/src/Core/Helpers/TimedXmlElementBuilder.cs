/*
 * Times each base-class element build and passes the elapsed milliseconds to a static callback,
 * sending callback failures to a second static handler.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Xml.Linq;

internal class TimedXmlElementBuilder : Layers
{
  public static Action<string, string, double> OnMethodTimed;

  public static Action<MethodBase, Exception, string> OnTimingError;

  protected override XElement BuildElement(Layers.BuildRequest request)
  {
    Stopwatch stopwatch = Stopwatch.StartNew();
    try
    {
      return base.BuildElement(request);
    }
    finally
    {
      // This runs in finally, so the timing is reported even when the base build throws.
      stopwatch.Stop();
      try
      {
        OnMethodTimed?.Invoke(eeo(), request.eix.Name.ToString(), stopwatch.ElapsedMilliseconds);
      }
      catch (Exception ex)
      {
        // When no error handler is set, a failing timing callback surfaces as an ArgumentException
        // that wraps its exception.
        if (OnTimingError == null)
          throw new ArgumentException(StringPool.GetString(744471110), ex);
        OnTimingError(MethodBase.GetCurrentMethod(), ex, StringPool.GetString(744471076));
      }
    }
  }
}
