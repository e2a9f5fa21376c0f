/*
 * Records a method invocation: type and method names, reflection MethodBase, arguments and a
 * completion flag.
 */
using System.Reflection;

internal sealed class InvocationRecord {
    public string TypeName;
    public string MethodName;
    public MethodBase Method;
    public object[] Arguments;
    public bool IsCompleted;
}
