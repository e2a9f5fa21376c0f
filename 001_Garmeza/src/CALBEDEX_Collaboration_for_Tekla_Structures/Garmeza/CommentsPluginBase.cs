/*
 * Hosts web views for project comments on top of a component host. CreateContext builds the
 * service command list from the two subclass hooks plus shared, session and comment commands, and
 * keeps the comment command object. CollectServices and OpenCommentsPage reuse that object, so
 * CreateContext must run before them. Notifications delivered through MessageRouter are passed to
 * the comment client of the most recently registered plugin.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Comments;
using Calbedex.Plugins.Core.RPC.Commands;
using TalbeZa.Core.SharedCommands;
using static TalbeZa.Core.SharedCommands.MessageBoxCommands;

public abstract class CommentsPluginBase : ComponentHostBase
{
	/// <summary>
	/// Created in OnAttached, with OnNotification as its callback.
	/// </summary>
	public Notifier MessageRouter;

	/// <summary>
	/// Assigned only in CreateContext and null until then; CollectServices and OpenCommentsPage add
	/// this same instance.
	/// </summary>
	private CommentServiceCommands commentCommands;

	/// <summary>
	/// Read only through ResolveSessionKey, which returns null while no provider is set.
	/// </summary>
	public static Func<string> SessionKeyProvider;

	private static readonly object sessionKeyLock = new object();

	protected abstract IWebViewHost2 CreateRouteTable(ref List<ServiceCommands> commands);

	protected abstract ICommentTarget CreateCommentService();

	public override string GetDisplayName()
	{
		return GetSessionView().GetSessionOptions().GetInstanceUrl();
	}

	public static string ResolveSessionKey()
	{
		object lockObject = sessionKeyLock;
		lock (lockObject)
		{
			// The provider is read and invoked inside the lock, so calls through ResolveSessionKey
			// never overlap.
			return SessionKeyProvider?.Invoke();
		}
	}

	protected sealed override ExportContext CreateContext()
	{
		List<ServiceCommands> commands = new List<ServiceCommands>();
		// The subclass fills the list through the ref parameter first, so its commands come before
		// the shared ones appended below.
		IWebViewHost2 view = CreateRouteTable(ref commands);
		commands.Add(new WebViewSharedCommands
		{
			WebViewSharedCommandsBehaviour = new ValueNotifier()
		});
		commands.Add(new SessionCommands());
		ICommentTarget commentService = CreateCommentService();
		// Passing the host lets the comment commands reach this instance.
		commentCommands = new CommentServiceCommands(commentService, this);
		commands.Add(commentCommands);
		return new ExportContext
		{
			View = view,
			Services = commands
		};
	}

	public override void CollectServices(ref List<ServiceCommands> services)
	{
		base.CollectServices(ref services);
		services.Add(commentCommands);
	}

	protected override bool CanClose()
	{
		string text = default(string);
		IUploadSessionView session = GetSessionView();
		ArgumentGuards.ThrowIfNull(session, ResourceStrings.LookupString(-337363054), ResourceStrings.LookupString(-337362945));
		if (session.HasSession())
		{
			// When blocked, an error box with one OK button is shown; the button and close
			// callbacks do nothing, and the session is ended.
			if (PluginProvider.IsBlocked())
			{
				string title = MessageCatalog.BlockedTitle.Translate();
				string message = MessageCatalog.BlockedMessage.Translate();
				text = message;
				MessageBoxButtonSpec button = new MessageBoxButtonSpec
				{
					ButtonType2 = ButtonType2.CustomAction,
					Text = MessageCatalog.OkButton.Translate(),
					Callback = delegate
					{
					}
				};
				MessageBoxButtonSpec[] buttons = new MessageBoxButtonSpec[1] { button };
				Action onClosed = delegate
				{
				};
				MessageBoxHelper.ShowMessage(title, text, TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxIcon.Error, onClosed, buttons);
				EndSession();
				return false;
			}
		}
		// Short-circuit order matters: EnsureCommentsAccess runs only when a session exists.
		if (!session.HasSession() || !EnsureCommentsAccess())
		{
			EndSession();
			return false;
		}
		// EnsureCommentsAccess may reset the session, so HasSession is checked again for the
		// result.
		return session.HasSession();
	}

	private bool EnsureCommentsAccess()
	{
		// A session that is no longer current is reset before the feature check.
		if (!PluginProvider.IsSessionCurrent())
		{
			GetSessionView().ResetSession();
		}
		return HasCommentsFeature();
	}

	private bool HasCommentsFeature()
	{
		// The comments feature counts only when the provider is not blocked.
		if (!PluginProvider.IsBlocked())
		{
			return PluginProvider.HasFeature(PluginFeature.Comments, true);
		}
		return false;
	}

	protected sealed override void OnAttached()
	{
		MessageRouter = new Notifier(OnNotification);
	}

	public void NavigateToComments(LongId reportId)
	{
		LongId? projectId = GetOptions().Revision;
		// Throws InvalidOperationException when the options have no revision.
		LongId value = projectId.Value;
		ImportOptions options = new ImportOptions();
		options.SetName(ResourceStrings.LookupString(-337362985));
		options.SetScale(0.75);
		options.SetWeight(0.75);
		options.SetIsEnabled(true);
		string baseUrl = GetDisplayName() + ResourceStrings.LookupString(-337363007);
		// The address joins the display name, fixed segments, the revision id and the report id;
		// the Uri round trip yields its normalised string.
		options.SetCode(new Uri(baseUrl + ResourceStrings.LookupString(-337367521) + value.ToString() + ResourceStrings.LookupString(-337363409) + reportId.ToString()).ToString());
		// Unlike OpenCommentsPage, this list gets no comment commands.
		List<ServiceCommands> commands = new List<ServiceCommands>();
		WebViewSharedCommands sharedCommands = new WebViewSharedCommands
		{
			WebViewSharedCommandsBehaviour = new ValueNotifier()
		};
		commands.Add(sharedCommands);
		commands.Add(new SessionCommands());
		options.SetItems(commands);
		// Registration and launch run through ThreadingHelper.InvokeOnContext rather than directly
		// on the calling thread.
		ThreadingHelper.InvokeOnContext(delegate()
		{
			IWebViewHost2 view = GetContext().RegisterPlugin(options);
			GetContext().LaunchPlugin(view);
		}, null);
	}

	public void OpenCommentsPage()
	{
		Logger.LogDebug(ResourceStrings.LookupString(-337363434), null);
		LongId? projectId = GetOptions().Revision;
		LongId value = projectId.Value;
		ImportOptions options = new ImportOptions();
		options.SetName(ResourceStrings.LookupString(-337363349));
		options.SetScale(0.75);
		options.SetWeight(0.75);
		options.SetIsEnabled(true);
		string baseUrl = GetDisplayName() + ResourceStrings.LookupString(-337363007);
		options.SetCode(new Uri(baseUrl + ResourceStrings.LookupString(-337367521) + value.ToString() + ResourceStrings.LookupString(-337363372)).ToString());
		List<ServiceCommands> commands = new List<ServiceCommands>();
		WebViewSharedCommands sharedCommands = new WebViewSharedCommands
		{
			WebViewSharedCommandsBehaviour = new ValueNotifier()
		};
		commands.Add(sharedCommands);
		commands.Add(new SessionCommands());
		commands.Add(commentCommands);
		options.SetItems(commands);
		ThreadingHelper.InvokeOnContext(delegate()
		{
			IWebViewHost2 view = GetContext().RegisterPlugin(options);
			// The page reload is queued on the client before the plugin is launched.
			GetContext().ApplyToPlugin(view, delegate(CommentClientService client)
			{
				client.ReloadPage();
			});
			GetContext().LaunchPlugin(view);
		}, null);
	}

	protected override void OnOperationCompleted(string eventName, Notifier.NoticeKind messageType, int projectId)
	{
		// Messages go only to the last registered plugin, not to every open one.
		IWebViewHost2 view = GetContext().GetLastPlugin();
		GetContext().ApplyToPlugin(view, delegate(CommentClientService client)
		{
			client.SendMessage(eventName, messageType, projectId);
		});
	}

	protected override void OnViewChanged(ModelChangedEventArgs md)
	{
		base.OnViewChanged(md);
		// Losing comment access ends the session, schedules the context to close and shows a
		// notice.
		if (!GetSessionView().TryRequireAccess(PluginFeature.Comments, false))
		{
			EndSession();
			GetContext().ScheduleClose();
			MessageBoxHelper.ShowNotice();
		}
	}

	/// <summary>
	/// Matches the Notifier callback signature and forwards unchanged.
	/// </summary>
	private void OnNotification(string eventName, Notifier.NoticeKind messageType, int projectId)
	{
		OnOperationCompleted(eventName, messageType, projectId);
	}
}
