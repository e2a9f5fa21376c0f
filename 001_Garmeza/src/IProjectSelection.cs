/*
 * Current project selection: a nullable version LongId that can be read and set, plus tags, a
 * display name and a Guid.
 */
using System.Collections.Generic;
using System.Web;
using Calbedex.Plugins.Core.Client.Shared.Models;

public interface IProjectSelection
{
	LongId? GetVersion();
	void SetVersion(LongId? version);
	System.Collections.Generic.List<IRecordStamp> GetTagsOrEmpty();
	string GetDisplayName();
	string GetGuid();
}
