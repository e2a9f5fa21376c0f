/*
 * Gives access to the web API link, project repository, project store and plugin host, and creates
 * a web API link for a CAD program and a version string.
 */
using System.Web;

public interface IProjectContext
{
	IPluginWebApi ProgramLink();
	IProjectRepository SessionEvent();
	IProjectStore ProjectStore();
	IPluginHost Credentials();
	IPluginWebApi CreateProgramLink(Calbedex.Plugins.Core.Client.Shared.Models.CadProgram program, string version);
}
