/*
 * Keeps one shared instance that sits between callers and a swappable ILoginDialog, re-raising the
 * dialog's login and result events as its own source-changed and active-changed events. SetSource
 * moves the two forwarding handlers from the current dialog to the new one, so subscribers stay
 * attached across swaps. Handler lists change through lock-free compare-and-swap loops, and
 * LookupProjectFile, ClearSource and HasSource act on whichever dialog is current.
 */
#nullable disable
internal sealed class ActiveSourceRelay : IWebViewControl
{
  private static readonly ActiveSourceRelay instance = new ActiveSourceRelay();
  /// <summary>
  /// Starts as a PlaceholderService so the unhook calls in ApplySource and the other members have a
  /// target before the first SetSource.
  /// </summary>
  private ILoginDialog loginDialog = new PlaceholderService();
  private System.EventHandler<MessageEventArgs> sourceChanged;
  private System.EventHandler<bool> activeChanged;

  private ActiveSourceRelay()
  {
  }

  public static IWebViewControl GetInstance() => (IWebViewControl) ActiveSourceRelay.instance;

  public static void SetSource(ILoginDialog dialog) => ActiveSourceRelay.instance.ApplySource(dialog);

  private void ApplySource(ILoginDialog dialog)
  {
    // A null dialog stops at the guard, leaving the current dialog and its subscriptions
    // untouched.
    if (!Guards.CheckNotNull(dialog, ResourceStrings.LookupString(-337376114)))
      return;
    // Unhook from the old dialog first, or it would keep firing into this relay; the new delegate
    // instances match the registered ones because delegate equality compares target and method.
    this.loginDialog.RemoveLoginHandler(new System.EventHandler<MessageEventArgs>(this.ForwardSourceChanged));
    this.loginDialog.RemoveResultHandler(new System.EventHandler<bool>(this.ForwardActiveChanged));
    this.loginDialog = dialog;
    this.loginDialog.AddLoginHandler(new System.EventHandler<MessageEventArgs>(this.ForwardSourceChanged));
    this.loginDialog.AddResultHandler(new System.EventHandler<bool>(this.ForwardActiveChanged));
  }

  [System.Runtime.CompilerServices.SpecialName]
  public void AddSourceChangedHandler(System.EventHandler<MessageEventArgs> handler)
  {
    System.EventHandler<MessageEventArgs> eventHandler = this.sourceChanged;
    // Build the combined list from the value read and publish it only if the field still holds
    // that value; otherwise retry with what another thread wrote, so no concurrent add or remove
    // is lost.
    while (true)
    {
      System.EventHandler<MessageEventArgs> comparand = eventHandler;
      System.EventHandler<MessageEventArgs> source = (System.EventHandler<MessageEventArgs>) System.Delegate.Combine(comparand, handler);
      eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler<MessageEventArgs>>(ref this.sourceChanged, source, comparand);
      if (eventHandler == (object) comparand)
        break;
    }
  }

  [System.Runtime.CompilerServices.SpecialName]
  public void RemoveSourceChangedHandler(System.EventHandler<MessageEventArgs> handler)
  {
    System.EventHandler<MessageEventArgs> eventHandler = this.sourceChanged;
    while (true)
    {
      System.EventHandler<MessageEventArgs> comparand = eventHandler;
      System.EventHandler<MessageEventArgs> source = (System.EventHandler<MessageEventArgs>) System.Delegate.Remove(comparand, handler);
      eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler<MessageEventArgs>>(ref this.sourceChanged, source, comparand);
      if (eventHandler == (object) comparand)
        break;
    }
  }

  [System.Runtime.CompilerServices.SpecialName]
  public void AddActiveChangedHandler(System.EventHandler<bool> handler)
  {
    System.EventHandler<bool> eventHandler = this.activeChanged;
    while (true)
    {
      System.EventHandler<bool> comparand = eventHandler;
      System.EventHandler<bool> source = (System.EventHandler<bool>) System.Delegate.Combine(comparand, handler);
      eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler<bool>>(ref this.activeChanged, source, comparand);
      if (eventHandler == (object) comparand)
        break;
    }
  }

  [System.Runtime.CompilerServices.SpecialName]
  public void RemoveActiveChangedHandler(System.EventHandler<bool> handler)
  {
    System.EventHandler<bool> eventHandler = this.activeChanged;
    while (true)
    {
      System.EventHandler<bool> comparand = eventHandler;
      System.EventHandler<bool> source = (System.EventHandler<bool>) System.Delegate.Remove(comparand, handler);
      eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler<bool>>(ref this.activeChanged, source, comparand);
      if (eventHandler == (object) comparand)
        break;
    }
  }

  private void ForwardSourceChanged(object sender, MessageEventArgs args)
  {
    // Copying to a local means a handler removed on another thread after the null check cannot
    // leave a null delegate to invoke.
    System.EventHandler<MessageEventArgs> sourceChanged = this.sourceChanged;
    if (sourceChanged == null)
      return;
    sourceChanged(sender, args);
  }

  private void ForwardActiveChanged(object sender, bool active)
  {
    System.EventHandler<bool> activeChanged = this.activeChanged;
    if (activeChanged == null)
      return;
    activeChanged(sender, active);
  }

  public MessageEventArgs LookupProjectFile(nint ownerHandle)
  {
    // Captures the program type so the FormatPath callback handed to the dialog uses the same
    // program as the message text.
    ActiveSourceRelay.FormatContext context = new ActiveSourceRelay.FormatContext();
    string title = ResourceStrings.LookupString(-337376049);
    context.program = ValidationState.GetProgramType();
    return this.loginDialog.ShowLogin(title, new System.Func<string, string>(ActiveSourceRelay.ResolveKey), ownerHandle, string.Format(ResourceStrings.LookupString(-337375449), context.program), new System.Func<string, string>(context.FormatPath));
  }

  public void ClearSource() => this.loginDialog.CloseLogin();

  public bool HasSource() => this.loginDialog.GetCredentials() != null;

  /// <summary>
  /// Parses the environment text, builds an EnvironmentConfig from it and returns its API host; the
  /// dialog receives this as its key resolver.
  /// </summary>
  internal static string ResolveKey(string environment) => new EnvironmentConfig(EnvironmentParser.Parse(environment)).GetApiHost();

  private sealed class FormatContext
  {
    public Calbedex.Plugins.Core.Client.Shared.Models.CadProgram program;

    internal string FormatPath(string path) => string.Format(ResourceStrings.LookupString(-337376104), (object) this.program, (object) path);
  }
}
