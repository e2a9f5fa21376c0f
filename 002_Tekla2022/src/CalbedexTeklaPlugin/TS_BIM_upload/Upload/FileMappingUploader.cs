/*
 * Drives the local-file mapping step of an upload through the web view session. LoadMappings asks
 * the mapper to pair source and target folder files with stored records. When there are none, it
 * saves fresh records and reports false. GetInfo and ExecuteRequest build a dialog request
 * carrying a file-mapping command and open it through the session's dialog host. Mappings the
 * dialog returns can be checked with AllHaveSelectedEntry and saved with SplitAndSave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class FileMappingUploader : IInfoProvider
{
    #region Fields

    private readonly IWebViewSession _session;
    private readonly FileCollection _files;
    /// <summary>
    /// Stays null until LoadMappings runs, so GetMappings returns null before that.
    /// </summary>
    private List<PluginWeb_LocalFileMappingData> _mappings;
    private readonly IUploadMapper _mapper;

    #endregion

    #region Constructors [1]

    public FileMappingUploader(IWebViewSession session, FileCollection files, IUploadMapper mapper)
    {
        _session = session;
        _files = files;
        _mapper = mapper;
    }

    #endregion

    #region Methods

    public DrawingRequest GetInfo()
    {
        DrawingRequest request = new DrawingRequest();
        request.SetLabel(StringPool.GetString(744376833));
        request.SetRows(1000);
        request.SetDepth(1200);
        request.SetColumns(500);
        request.SetLevel(600);

        string baseAddress = _session.GetSessionId() + StringPool.GetString(744420579);
        List<ServiceCommands> commands = new List<ServiceCommands>();
        commands.Add(new LocalFileMappingServiceCommands(this));

        // The joined string must parse as an absolute URI, otherwise the Uri constructor throws
        // UriFormatException.
        request.SetDescription(new Uri(string.Join(StringPool.GetString(744416573),
            new string[] { baseAddress, StringPool.GetString(744376872) })).ToString());
        // The list is handed to the request before CollectItems. Items added to it in place show
        // up in the request, but a list that CollectItems puts in the variable instead does not.
        request.SetItems(commands);
        _session.CollectItems(ref commands);
        return request;
    }

    public bool LoadMappings()
    {
        _mappings = _mapper.BuildMappings(_session.GetFileStore().GetSourceFolder(),
            _session.GetFileStore().GetTargetFolder(), _files.GetRecords(), _files.GetExportRecords());
        // A non-empty result means the user has mappings to resolve.
        if (_mappings.Count != 0)
        {
            return true;
        }

        // On an empty result, new records and exports from the mapper are saved directly and false
        // tells the caller no dialog is needed.
        _files.SaveMappings(_mapper.CreateRecords(), _mapper.CreateExports());
        return false;
    }

    public void ExecuteRequest()
    {
        DrawingRequest request = GetInfo();
        IServiceClient client = _session.GetDialogHost().CreateClient<DrawingRequest>(request);
        _session.GetDialogHost().Open(client);
    }

    public string GetLocalPath()
    {
        return _files.GetLocalPath();
    }

    public List<PluginWeb_LocalFileMappingData> GetMappings()
    {
        return _mappings;
    }

    public bool AllHaveSelectedEntry(List<PluginWeb_LocalFileMappingData> mappings)
    {
        // True for an empty list, since All holds vacuously.
        return mappings.All(mapping => mapping.CalbedexFiles.SelectedEntry != null);
    }

    public void SplitAndSave(List<PluginWeb_LocalFileMappingData> mappings)
    {
        (List<Record> records, List<ExportRecord> exports) = _mapper.SplitMappings(mappings);
        _files.SaveMappings(records, exports);
    }

    #endregion
}
