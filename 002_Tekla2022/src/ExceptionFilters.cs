/*
 * Classifies exceptions by type: any ServerExceptionBase counts as a stop request, and an lr or lc
 * instance counts as fatal.
 */
using System;

internal static class ExceptionFilters {internal static bool IsStopRequest(Exception exception) {
return exception is Layers.ServerExceptionBase;}

internal static bool IsFatalError(Exception exception) {
if (exception is Layers.lr)return true;

return exception is Layers.lc;}}
