using FluentValidation;
using System.Collections.Generic;

internal sealed class ValidatorFactory : EntityValidator2<ExportSession>
{
	private readonly List<string> _keys;

	/// <summary> When names are required, the session must carry its key (the name the export is filed under); the ExportSession twin of RequiredNamesValidator. </summary>
	public ValidatorFactory(bool isRequired)
	{
		_keys = new List<string>();
		if (isRequired)
		{
			RuleFor(session => session.Key).NotEmpty();
		}
	}
}
