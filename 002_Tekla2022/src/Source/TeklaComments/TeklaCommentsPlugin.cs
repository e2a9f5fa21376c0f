/*
 * Hosts the comments web view for a Tekla model. The constructor validates the model, stores it
 * and creates a ViewPresenter over it. CreateModel builds the web view and hooks its close
 * handler, and OnStart loads a URL built from the session id and the user id, then shows the view.
 * OnConfigured registers an auth-state handler that the matching override removes. Closing the
 * view and a change in auth state both clear the content and call the same base method.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Tekla.Comments;
using Tekla.Structures.Model;

public sealed class TeklaCommentsPlugin : PageCommentsBase
{
	public TeklaCommentsPlugin(Tekla.Structures.Model.Model model)
		: base()
	{
		// Nothing is logged live, and the log file receives Debug level and above.
		Logger.SetLiveLevel(global::Calbedex.Plugins.Core.Logging.LogLevel.None);
		Logger.SetFileWriteLevel(global::Calbedex.Plugins.Core.Logging.LogLevel.Debug);
		// The model is checked before it is stored, so teklaModel and the presenter are built only
		// from an argument that passed the check.
		ArgumentChecks.nvh<Tekla.Structures.Model.Model>(model, StringPool.GetString(744366209), StringPool.GetString(744362449));
		teklaModel = model;
		SetCommands(new ViewPresenter(model));
	}

	public ViewPresenter GetCommands()
	{
		return presenter;
	}

	private void SetCommands(ViewPresenter flag)
	{
		presenter = flag;
	}

	protected override IServiceClient CreateModel(ref List<ServiceCommands> providers)
	{
		webView = new bta();
		webView.__n2b3bc5bdadbf8d7a9f9efef5(OnClosed);
		return webView;
	}

	protected override IBoxCommentCreator CreateCommentService()
	{
		return new TeklaCommentsCommands(this);
	}

	protected override void OnStart()
	{
		qv? userId = GetUser().tgu;
		// Without a user id, no URL is loaded and the view is not shown.
		if (userId.HasValue)
		{
			qv value = userId.Value;
			string value2 = value.ToString();
			string text = GetSessionId() + StringPool.GetString(744420579);
			// The URL is the session id with a pooled suffix, joined with the user id and a
			// further pooled part by a pooled separator.
			string loadUrl = string.Join(StringPool.GetString(744416573), new string[]
			{
				text,
				value2,
				StringPool.GetString(744395454)
			});
			webView.__ncc09cd5efea13387b603ce91(loadUrl);
			__n5bb0df9f689d9a12066edeb2().__n6e444a43a2702836ae584039(webView);
		}
	}

	protected override void OnConfigured()
	{
		SessionProvider.etb().AddBoolStateHandler(OnAuthStateChanged);
	}

	protected override void __n96466d4460039d854a02eadc()
	{
		SessionProvider.etb().RemoveBoolStateHandler(OnAuthStateChanged);
	}

	public Tekla.Structures.Model.Model GetModel()
	{
		return teklaModel;
	}

	protected override void __n3d0c0bfce127f0c50ffb7a87()
	{
	}

	private void ClearContent()
	{
		__n5bb0df9f689d9a12066edeb2().__nc49eda2f1b5b68b77046422e();
	}

	private void OnClosed(object sender, EventArgs args)
	{
		// The handler detaches itself from Closed before clearing, so a later close event on the
		// same view does not run it again.
		webView.Closed -= OnClosed;
		ClearContent();
		__n582472cc65193a680b0edab4();
	}

	private void OnAuthStateChanged(object sender, bool state)
	{
		ClearContent();
		__n582472cc65193a680b0edab4();
	}

	protected override void OnMessage(StateChangedEventArgs appOptions)
	{
		// The message gets the same session-id prefix used in OnStart. The base handler runs
		// first, and then the web view receives the updated arguments.
		appOptions.Message = GetSessionId() + StringPool.GetString(744420579);
		base.OnMessage(appOptions);
		webView.rvt(this, appOptions);
	}

	private bta webView;

	private readonly Tekla.Structures.Model.Model teklaModel;

	private ViewPresenter presenter;
}
