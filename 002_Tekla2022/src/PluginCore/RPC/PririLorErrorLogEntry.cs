/*
 * Carries one error report: an exception's message, type and stack trace, two free-text messages,
 * the plugin's name and version, a tracking ID, optional project and site-rights IDs, and a
 * critical flag. Every member is a plain field behind a get and set property, with no checks.
 * Strings start null and the flag starts false, so unset details stay empty rather than failing.
 */
namespace PluginCore.RPC
{
  public class PririLorErrorLogEntry
  {
    private string _errorTrackingID;
    /// <summary>
    /// Nullable, so an error raised outside any project can leave it null instead of using a
    /// made-up number. SiteRightsID below follows the same rule.
    /// </summary>
    private int? _ProjectID;
    private int? _SiteRightsID;
    /// <summary>
    /// Holds the exception's message. The two fields after it hold its type name and stack trace,
    /// each filled separately by whoever builds the entry.
    /// </summary>
    private string _ExceptionMessage;
    private string _ExceptionType;
    private string _StackTrace;
    private string _CustomMessage;
    private string _UserMessage;
    private string _Plugin;
    private string _PluginVersion;
    /// <summary>
    /// Defaults to false, so an entry is non-critical unless a caller sets this explicitly.
    /// </summary>
    private bool _IsCritical;

    public string errorTrackingID
    {
      get
      {
        return this._errorTrackingID;
      }
      set
      {
        this._errorTrackingID = value;
      }
    }

    public int? ProjectID
    {
      get
      {
        return this._ProjectID;
      }
      set
      {
        this._ProjectID = value;
      }
    }

    public int? SiteRightsID
    {
      get
      {
        return this._SiteRightsID;
      }
      set
      {
        this._SiteRightsID = value;
      }
    }

    public string ExceptionMessage
    {
      get
      {
        return this._ExceptionMessage;
      }
      set
      {
        this._ExceptionMessage = value;
      }
    }

    public string ExceptionType
    {
      get
      {
        return this._ExceptionType;
      }
      set
      {
        this._ExceptionType = value;
      }
    }

    public string StackTrace
    {
      get
      {
        return this._StackTrace;
      }
      set
      {
        this._StackTrace = value;
      }
    }

    public string CustomMessage
    {
      get
      {
        return this._CustomMessage;
      }
      set
      {
        this._CustomMessage = value;
      }
    }

    public string UserMessage
    {
      get
      {
        return this._UserMessage;
      }
      set
      {
        this._UserMessage = value;
      }
    }

    public string Plugin
    {
      get
      {
        return this._Plugin;
      }
      set
      {
        this._Plugin = value;
      }
    }

    public string PluginVersion
    {
      get
      {
        return this._PluginVersion;
      }
      set
      {
        this._PluginVersion = value;
      }
    }

    public bool IsCritical
    {
      get
      {
        return this._IsCritical;
      }
      set
      {
        this._IsCritical = value;
      }
    }
  }
}
