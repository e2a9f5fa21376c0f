/*
 * An allocation record that can carry a timeout, throws on three reserved values and runs base XML
 * serialization through RetryPolicy.
 */
using System;
using System.Xml.Linq;

internal sealed class ValidatedRecord : Allocation
{
    public ValidatedRecord(string name, Allocation.CadProgramEnum program, string path, TimeSpan? timeout = null)
        : base(name, program, path)
    {
        // Only a positive timeout is stored, for example 90 seconds gives 90000; a null, zero or
        // negative timeout leaves TimeoutMilliseconds unset here.
        if (timeout.HasValue && timeout.Value.TotalMinutes > 0.0)
        {
            TimeoutMilliseconds = (int)timeout.Value.TotalMilliseconds;
        }
    }

    public override bool CheckReservedValue(string value, string name, XElement element, string context, string source, string target)
    {
        // Each reserved value maps to its own exception type; any other value returns false.
        if (value == StringTable.Get(-260686577))
            throw new ReservedKeyException(name, element, context);

        if (value == StringTable.Get(-260686549))
            throw new ReservedPropertyException(name, element, context);

        if (value == StringTable.Get(-260686626))
            throw new ReservedAttributeException(name, element, context);

        return false;
    }

    protected override XElement ToXElement(RecordSerializer.Context context)
    {
        // Base serialization runs through RetryPolicy.Execute with the argument 2.
        return RetryPolicy.Execute(() => base.ToXElement(context), 2);
    }
}
