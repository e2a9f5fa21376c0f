internal sealed class LabelDefaults : ContextException
{
	private static readonly string defaultText = StringPool.GetString(744450891);

	public LabelDefaults(string message) : base(message, ErrorCode.AccessViolation)
	{
	}
}
