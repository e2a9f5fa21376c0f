using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Calbedex.Plugins.Core.Shared.Models;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
internal sealed class ByteValueAttribute : Attribute
{
    public readonly byte[] Values;

    public ByteValueAttribute(byte value)
    {
        this.Values = new byte[] { value };
    }

    public ByteValueAttribute(byte[] values)
    {
        this.Values = values;
    }
}

internal sealed class ImportJob : IVisibilityFlags
{
    private LongId source;

    private bool showHidden;

    private bool isLocked;

    private bool isSelected;

    private List<string> messages;

    private List<string> warnings;

    public LongId Source
    {
        get
        {
            return this.source;
        }
        set
        {
            this.source = value;
        }
    }

    public bool GetShowHidden()
    {
        return this.showHidden;
    }

    public void SetShowHidden(bool value)
    {
        this.showHidden = value;
    }

    public bool GetIsLocked()
    {
        return this.isLocked;
    }

    public void SetIsLocked(bool value)
    {
        this.isLocked = value;
    }

    public bool GetIsSelected()
    {
        return this.isSelected;
    }

    public void SetIsSelected(bool value)
    {
        this.isSelected = value;
    }

    public List<string> Messages
    {
        get
        {
            return this.messages;
        }
        set
        {
            this.messages = value;
        }
    }

    public List<string> Warnings
    {
        get
        {
            return this.warnings;
        }
        set
        {
            this.warnings = value;
        }
    }
}

internal static class AllocationRecordExtensions
{
    public static RevisionInfo ToRecord(this BuildingApiClient.SuccessfulAllocation allocation)
    {
        if (allocation == null)
        {
            return null;
        }

        var info = new RevisionInfo();
        info.SetRevision(allocation.ModelId);
        info.SetAuthor(allocation.ExternalId);
        return info;
    }
}

internal sealed class BuildingInfo
{
    private string externalId;

    private string name;

    private long? buildingModelId;

    private bool isDrawing;

    public string ExternalID
    {
        get
        {
            return this.externalId;
        }
        set
        {
            this.externalId = value;
        }
    }

    public string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
        }
    }

    public long? BuildingModelID
    {
        get
        {
            return this.buildingModelId;
        }
        set
        {
            this.buildingModelId = value;
        }
    }

    public bool IsDrawing
    {
        get
        {
            return this.isDrawing;
        }
        set
        {
            this.isDrawing = value;
        }
    }
}

public sealed class AllocationSummary
{
    private long rangeStart;
    private long rangeEnd;
    private long firstModelId;
    private long lastModelId;
    private string label;
    private List<FileEntry3> items;

    public long RangeStart
    {
        get
        {
            return this.rangeStart;
        }
        set
        {
            this.rangeStart = value;
        }
    }

    public long RangeEnd
    {
        get
        {
            return this.rangeEnd;
        }
        set
        {
            this.rangeEnd = value;
        }
    }

    public long FirstModelId
    {
        get
        {
            return this.firstModelId;
        }
        set
        {
            this.firstModelId = value;
        }
    }

    public long LastModelId
    {
        get
        {
            return this.lastModelId;
        }
        set
        {
            this.lastModelId = value;
        }
    }

    public string Label
    {
        get
        {
            return this.label;
        }
        set
        {
            this.label = value;
        }
    }

    public List<FileEntry3> GetItems()
    {
        return this.items;
    }

    public void SetItems(List<FileEntry3> value)
    {
        this.items = value;
    }
}

internal sealed class AllocationBuilder
{
    private readonly AllocationRequest allocation;

    private readonly List<AllocationSummary> allocations;

    public AllocationBuilder(SourceItem info)
    {
        this.allocations = info.GetReports().Select<ReportDocument, AllocationSummary>(AllocationBuilder.CreateSummary).ToList();
        this.allocation = AllocationBuilder.CreateAllocation(info.GetPublishPage());
    }

    public AllocationRequest Allocation
    {
        get
        {
            return this.allocation;
        }
    }

    public List<AllocationSummary> Allocations
    {
        get
        {
            return this.allocations;
        }
    }

    private static AllocationRequest CreateAllocation(PublishPage page)
    {
        if (page == null)
        {
            return null;
        }

        var request = new AllocationRequest();
        request.Summary = AllocationBuilder.CreateSummary(page);
        request.SetDisableModelPrivacy(false);
        request.SetDisableFacetPrivacy(false);
        request.SetDisableDeletionPrivacy(false);
        return request;
    }

    private static AllocationSummary CreateSummary(ModelContext context)
    {
        var summary = new AllocationSummary();
        summary.RangeStart = context.Owner.RangeStart;
        summary.RangeEnd = context.Owner.RangeEnd;
        summary.FirstModelId = context.Config.GetFirstModelId().GetValueOrDefault();
        summary.LastModelId = context.Config.GetLastModelId().GetValueOrDefault();
        summary.Label = context.Config.GetLabel();
        summary.SetItems(context.Config.GetFiles());
        return summary;
    }
}

internal sealed partial class FileDownloader : IDisposable
{
    public int TimeoutMs = 10000;

    private HttpClient httpClient = new HttpClient
    {
        DefaultRequestHeaders =
        {
            CacheControl = new CacheControlHeaderValue
            {
                NoCache = true
            }
        }
    };

    public FileDownloader()
    {
        httpClient.DefaultRequestHeaders.TryAddWithoutValidation(StringPool.GetString(744466012), StringPool.GetString(744465997));
    }

    public void Dispose()
    {
        httpClient?.Dispose();
        this.httpClient = null;
    }

    public void CancelPending()
    {
        if (this.httpClient == null)
        {
            throw new Exception(StringPool.GetString(744466045));
        }

        httpClient.CancelPendingRequests();
    }

    private Exception UnwrapException(Exception exception)
    {
        var aggregateException = exception as AggregateException;

        if (aggregateException != null)
        {
            return aggregateException.Flatten();
        }

        var innerException = exception.InnerException;

        return innerException ?? exception;
    }

    public WaitHandle DownloadFiles(IEnumerable<string> urls, bool disposeOfStreamsAfterCallback, Action<MemoryStream[]> success, Action<Exception> failure)
    {
        if (httpClient == null)
        {
            throw new Exception(StringPool.GetString(744466045));
        }

        var urlsCount = urls.Count();

        var streams = new MemoryStream[urlsCount];
        var lockObject = new object();
        var errorState = false;
        var remainingDownloads = urlsCount;
        var urlIndex = 0;

        var handle = new EventWaitHandle(false, EventResetMode.ManualReset);

        foreach (var url in urls)
        {
            var index = urlIndex++;

            httpClient.GetByteArrayAsync(url).ContinueWith(task =>
            {
                try
                {
                    if (task.Exception != null)
                    {
                        throw UnwrapException(task.Exception);
                    }

                    if (!errorState)
                    {
                        var buffer = task.Result;

                        streams[index] = new MemoryStream(buffer);
                    }
                }
                catch (Exception exception)
                {
                    lock (lockObject)
                    {
                        if (!errorState)
                        {
                            errorState = true;
                            try
                            {
                                failure?.Invoke(exception.InnerException ?? exception);
                            }
                            catch
                            {
                                // If an exception is thrown by the failure callback we can't call it again because there might be an infinite loop
                            }
                        }
                    }
                }
                finally
                {
                    if (Interlocked.Decrement(ref remainingDownloads) == 0)
                    {
                        if (!errorState)
                        {
                            try
                            {
                                success(streams);
                            }
                            catch (Exception ex)
                            {
                                failure?.Invoke(ex.InnerException ?? ex);
                            }
                        }

                        handle.Set();

                        if (disposeOfStreamsAfterCallback)
                        {
                            foreach (var stream in streams)
                            {
                                stream?.Dispose();
                            }
                        }
                    }
                }
            });
        }

        return handle;
    }

    public WaitHandle DownloadFiles(string url, bool disposeOfStreamAfterCallback, Action<MemoryStream> success, Action<Exception> failure)
    {
        return DownloadFiles(new string[] { url }, disposeOfStreamAfterCallback, x => success(x[0]), failure);
    }

    public Task OpenStreamAsync(string url, Action<Stream> success, Action<Exception> failure, int attempts)
    {
        if (httpClient == null)
        {
            throw new Exception(StringPool.GetString(744466045));
        }

        return httpClient.GetStreamAsync(url).ContinueWith(t =>
        {
            Stream stream = null;
            var retry = true;

            try
            {
                if (t.Exception != null)
                {
                    throw UnwrapException(t.Exception);
                }

                stream = t.Result;

                try
                {
                    retry = false;
                    success(stream);
                }
                catch (RetryException)
                {
                    retry = true;
                    throw;
                }

                stream.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    if (attempts > 0 && retry)
                    {
                        Task.Delay(1000).Wait();
                        OpenStreamAsync(url, success, failure, attempts - 1);
                    }
                    else if (failure != null)
                    {
                        failure(ex);
                    }
                }
                catch
                {
                    // If an exception is thrown by one of the callbacks we can't call them again because there might be an infinite loop
                }
            }
        });
    }
}

internal sealed class ExistingFileItem : FileRequestBase
{
    private FileRecord existingFile;

    public FileRecord ExistingFile
    {
        get
        {
            return this.existingFile;
        }
        set
        {
            this.existingFile = value;
        }
    }
}

public sealed class DrawingRequest
{
    private string label;
    private int rows;
    private int columns;
    private int depth;
    private int level;
    private double scale;
    private double angle;
    private string code;
    private string description;
    private List<ServiceCommands> items;
    private Action callback;
    private bool enabled = true;
    private IntPtr handle = IntPtr.Zero;

    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string value)
    {
        this.label = value;
    }

    public int GetRows()
    {
        return this.rows;
    }

    public void SetRows(int value)
    {
        this.rows = value;
    }

    public int GetColumns()
    {
        return this.columns;
    }

    public void SetColumns(int value)
    {
        this.columns = value;
    }

    public int GetDepth()
    {
        return this.depth;
    }

    public void SetDepth(int value)
    {
        this.depth = value;
    }

    public int GetLevel()
    {
        return this.level;
    }

    public void SetLevel(int value)
    {
        this.level = value;
    }

    public double GetScale()
    {
        return this.scale;
    }

    public void SetScale(double value)
    {
        this.scale = value;
    }

    public double GetAngle()
    {
        return this.angle;
    }

    public void SetAngle(double value)
    {
        this.angle = value;
    }

    public string GetCode()
    {
        return this.code;
    }

    public void SetCode(string value)
    {
        this.code = value;
    }

    public string GetDescription()
    {
        return this.description;
    }

    public void SetDescription(string value)
    {
        this.description = value;
    }

    public List<ServiceCommands> GetItems()
    {
        return this.items;
    }

    public void SetItems(List<ServiceCommands> value)
    {
        this.items = value;
    }

    public bool GetEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    public Action GetCallback()
    {
        return this.callback;
    }

    public void SetCallback(Action value)
    {
        this.callback = value;
    }

    public IntPtr GetHandle()
    {
        return this.handle;
    }

    public void SetHandle(IntPtr value)
    {
        this.handle = value;
    }
}
