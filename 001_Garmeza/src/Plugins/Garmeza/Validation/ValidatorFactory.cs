using System.Collections.Generic;

internal sealed class ValidatorFactory : EntityValidator2<ExportSession>
{
	private readonly List<string> _keys;
}
