/*
 * Upload plugin that hosts its client in a window. The window size comes from user config, or is
 * fixed the first time upload is opened. Before continuing, the plugin checks that custom buttons
 * are available. It picks the placement whose Guid matches the settings' default suffix. When
 * closing is confirmed, it navigates the window with the options' revision id and relaunches it.
 * The window field is set in CreateClientTarget and read by the close, navigation and session
 * methods; OnSessionClosing uses it without a null check, so it expects CreateClientTarget to have
 * run. Closing the window ends the session through its Closing handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calbedex.Plugins.Core.Config;
using static TalbeZa.Core.SharedCommands.MessageBoxCommands;

public sealed class UploadWindowPlugin : UploadPluginBase
{
    /// <summary>
    /// Assigned only in CreateClientTarget and shared with the close, session and event handler
    /// methods.
    /// </summary>
    private ItemFactory window;

    public UploadWindowPlugin (IPluginDataProvider provider)
        : base(provider)
    {
    }

    protected override void OnCreated ()
    {
        base.OnCreated();
        layoutBuilder.AddProvider(new PluginRegistrar());
    }

    protected override IWebViewHost2 CreateClientTarget ()
    {
        int height, width;
        // On the first opening the size is fixed at 1000 by 1600; otherwise the saved height and
        // width are used. The first-time flag is not changed here.
        if ( UserConfig.GetProperty<bool>((UserConfig config) => config.FirstTimeOpeningUpload) )
        {
            height = 1000;
            width = 1600;
        }
        else
        {
            height = UserConfig.GetProperty<int>((UserConfig config) => config.UploadWindowHeight);
            width = UserConfig.GetProperty<int>((UserConfig config) => config.UploadWindowWidth);
        }
        window = new ItemFactory(height , width);
        // These minimums apply whatever size was saved.
        window.MinHeight = 600d;
        window.MinWidth = 800d;
        // The handler detaches itself and ends the session.
        window.Closing += OnWindowClosing;
        return window;
    }

    protected override bool CanContinue (ComponentContext context , out string message)
    {
        message = string.Empty;
        // Buttons are registered only when no filter is set. If nothing is selected even after
        // registering, a warning box with a single OK button is shown and the method returns false
        // with a message. In every other case the base class decides.
        bool needsButtons = !context.CustomButtons.IsFilterSet();
        if ( needsButtons )
        {
            CustomButtonRegistration.Register(this, context.CustomButtons);
            if ( context.CustomButtons.Selected() == null )
            {
                message = ResourceStrings.LookupString(-337300096);
                MessageBoxButtonSpec button = new MessageBoxButtonSpec()
                {
                    ButtonType2 = ButtonType2.Ok,
                    Text = MessageCatalog.OkButton.GetText(),
                    Callback = NoOpCallbacks.cachedHandler ?? (NoOpCallbacks.cachedHandler = NoOpCallbacks.Instance.DoNothing)
                };
                MessageBoxHelper.ShowMessage(MessageCatalog.MissingButtonsTitle.GetText(), MessageCatalog.MissingButtonsMessage.GetText(), TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxIcon.Warning, () => { }, new MessageBoxButtonSpec[] { button });
                return false;
            }
        }
        return base.CanContinue(context, out message);
    }

    protected override void OnCloseConfirmed ()
    {
        // Throws when either the options or their Revision are null. This check comes before the
        // window check.
        long? projectId = GetOptions()?.Revision;
        if ( !projectId.HasValue )
        {
            throw new Exception(ResourceStrings.LookupString(-337300423));
        }
        if ( window == null )
        {
            return;
        }
        string title = GetDisplayName() + ResourceStrings.LookupString(-337363007);
        // The revision id is passed as a string parameter alongside the title, which is the
        // display name plus a resource suffix.
        window.NavigateWithParameters(title, ResourceStrings.LookupString(-337300469), projectId.Value.ToString());
        GetContext().LaunchPlugin(window);
    }

    protected override PluginPlacement SelectPlacement (List<PluginPlacement> placements , UploadSettings settings)
    {
        ItemMatcher matcher = new ItemMatcher();
        XmlPropertySerializer serializer = settings as XmlPropertySerializer;
        matcher.itemGuid = settings.GetDefaultSuffix();
        string sourceId = serializer.GetSourceId();
        // An empty or null suffix returns no placement without searching the list.
        if ( string.IsNullOrEmpty(matcher.itemGuid) )
        {
            return null;
        }
        // Takes the first placement whose Guid equals the suffix exactly, using ordinal
        // comparison. If none matches, a warning naming the source id and the suffix is logged and
        // null is returned.
        PluginPlacement placement = placements.FirstOrDefault(matcher.MatchesGuid);
        if ( placement == null )
        {
            Logger.LogWarning(ResourceStrings.LookupString(-337300361) + sourceId + ResourceStrings.LookupString(-337367599) + matcher.itemGuid + ResourceStrings.LookupString(-337300415), null);
        }
        return placement;
    }

    protected override DefaultPipeline CreateLayoutBuilder ()
    {
        // The pipeline is built from the options' keep-history setting and whether this plugin has
        // the same version.
        return new UploadPipeline(GetOptions().GetKeepHistory(), UploadPluginBase.IsSameVersion(this));
    }

    protected override ComponentContext CreateUploadContext ()
    {
        return new DefaultFactory();
    }

    protected override void OnSessionClosing ()
    {
        window.Close();
    }

    private void OnWindowClosing (object sender , CancelEventArgs e)
    {
        if ( window != null )
        {
            // Unsubscribes so that a later Closing event does not end the session a second time.
            window.Closing -= OnWindowClosing;
        }
        EndSession();
    }

    private sealed class ItemMatcher
    {
        /// <summary>
        /// Holds the settings' default suffix that placement Guids are compared against.
        /// </summary>
        public string itemGuid;

        internal bool MatchesGuid (PluginPlacement placement)
        {
            return placement.Guid == itemGuid;
        }
    }

    [Serializable]
    private sealed class NoOpCallbacks
    {
        /// <summary>
        /// Caches the DoNothing delegate, which the OK button of the missing-buttons warning uses
        /// as its callback.
        /// </summary>
        public static Action cachedHandler;

        public static Action spareHandler;

        public static readonly NoOpCallbacks Instance = new NoOpCallbacks();

        internal void DoNothing ()
        {
        }
    }
}
