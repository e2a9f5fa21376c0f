/*
 * Adds one tag or a sequence of tags to a vg target, and checks whether a tag string is present;
 * HasTag takes no target.
 */
using System.Collections.Generic;
using System.Web;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Shared.Models;
using Calbedex.Plugins.Core.Shared.Services;

internal interface IFileTagger
{
	void AddTag(vg target, string tag);
	void AddTags(vg target, System.Collections.Generic.IEnumerable<string> tags);
	bool HasTag(string tag);
}
