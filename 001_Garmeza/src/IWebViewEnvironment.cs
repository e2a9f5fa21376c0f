/*
 * Session environment for the web view: auth token, environment, authentication, session and MFA
 * state, feature access checks, and the user's name and email.
 */
using System;
using System.Web;

public interface IWebViewEnvironment
{
	string GetAuthToken();
	Calbedex.Plugins.Core.RPC.Environment GetEnvironment();
	bool IsAuthenticated();
	bool HasSession();
	bool HasMfaAuthentication();
	bool TryRequireAccess(PluginFeature feature, bool showMessage);
	string GetUserFullName();
	string GetUserEmail();
}
