/*
 * Declares three independent types. OperationResult is an immutable outcome made only through its
 * factories, holding a status plus optional validation, message and error details. ImportOptions
 * is a mutable bag of get/set pairs. ProfilingScope is a disposable that, on its first Dispose,
 * sets the message-box session's window flags.
 */
using System.Collections.Generic;
using FluentValidation.Results;

internal sealed class OperationResult
{
    /// <summary>
    /// Only FromValidation carries a validation result, and only FromError carries text. The other
    /// factories leave validation null and both strings empty, so callers can use the strings
    /// without null checks.
    /// </summary>
    public static OperationResult Success() => new OperationResult(OperationStatus.Success, null, string.Empty, string.Empty);

    public static OperationResult Failure() => new OperationResult(OperationStatus.Failure, null, string.Empty, string.Empty);

    public static OperationResult Cancelled() => new OperationResult(OperationStatus.Cancelled, null, string.Empty, string.Empty);

    public static OperationResult FromValidation(ValidationResult validation) => new OperationResult(OperationStatus.Invalid, validation, string.Empty, string.Empty);

    public static OperationResult FromError(string message, string errorDetails) => new OperationResult(OperationStatus.Error, null, message, errorDetails);

    private readonly OperationStatus status;
    private readonly ValidationResult validation;
    private readonly string message;
    private readonly string errorDetails;

    /// <summary>
    /// The constructor is private, so every instance comes from one of the five factories.
    /// </summary>
    private OperationResult(OperationStatus dialogResult, ValidationResult validation, string message, string errorDetails)
    {
        this.status = dialogResult;
        this.validation = validation;
        this.message = message;
        this.errorDetails = errorDetails;
    }

    public OperationStatus GetStatus() => this.status;

    public ValidationResult GetValidation() => this.validation;

    public string GetMessage() => this.message;

    /// <summary>
    /// Returns the error details given to FromError; for every other factory this is an empty
    /// string.
    /// </summary>
    public string GetCode() => this.errorDetails;

    /// <summary>
    /// Only Success counts; Failure, Cancelled, Invalid and Error all return false.
    /// </summary>
    public bool IsSuccess() => GetStatus() == OperationStatus.Success;
}

public sealed class ImportOptions
{
    private string name;
    private int index;
    private int offset;
    private int level;
    private int priority;
    private double weight;
    private double scale;
    private string description;
    private string code;
    private List<ServiceCommands> items;
    /// <summary>
    /// Enabled by default. The other fields start at their type defaults, so name, description,
    /// code, items and callback are null until set.
    /// </summary>
    private bool isEnabled = true;
    private System.Action callback;
    private System.IntPtr handle = System.IntPtr.Zero;

    public ImportOptions() { }

    public string GetName() => this.name;

    public void SetName(string value) => name = value;

    public int GetIndex() => this.index;

    public void SetIndex(int value) => index = value;

    public int GetOffset() => this.offset;

    public void SetOffset(int value) => offset = value;

    public int GetLevel() => this.level;

    public void SetLevel(int value) => level = value;

    public int GetPriority() => this.priority;

    public void SetPriority(int value) => priority = value;

    public double GetWeight() => this.weight;

    public void SetWeight(double value) => weight = value;

    public double GetScale() => this.scale;

    public void SetScale(double value) => scale = value;

    public string GetDescription() => this.description;

    public void SetDescription(string value) => description = value;

    public string GetCode() => this.code;

    public void SetCode(string value) => code = value;

    public List<ServiceCommands> GetItems() => this.items;

    /// <summary>
    /// Stores the given list reference, so later changes through either reference are shared.
    /// </summary>
    public void SetItems(List<ServiceCommands> value) => items = value;

    public bool GetIsEnabled() => this.isEnabled;

    public void SetIsEnabled(bool value) => isEnabled = value;

    public System.Action GetCallback() => this.callback;

    public void SetCallback(System.Action value) => callback = value;

    public System.IntPtr GetHandle() => this.handle;

    public void SetHandle(System.IntPtr value) => handle = value;
}

internal sealed class ProfilingScope : System.IDisposable
{
    /// <summary>
    /// Guards ReleaseResources so that repeated Dispose calls apply the session flags only once.
    /// </summary>
    private bool disposed;

    public void Dispose()
    {
        this.ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }

    protected void ReleaseResources(bool disposing)
    {
        if (!disposed)
        {
            // Dispose always passes true, and the flags are only set on that path.
            if (disposing)
            {
                MessageBoxHelper.GetSession().SetWindowFlags(true, false);
            }

            disposed = true;
        }
    }
}
