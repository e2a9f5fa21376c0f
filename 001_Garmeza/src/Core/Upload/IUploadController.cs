/*
 * Upload controller extending the session: exposes state, session and result objects, starts an
 * upload for a name and id, and sets the files.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal interface IUploadController : IUploadSession, IDisposable {
    ComponentContext GetUploadState2();

    ImportResult GetUploadState();

    DataGateway GetUploadSession();

    Notifier GetUploadResult();

    bool Start(string name, LongId id, object state, bool flag);

    void SetFiles(List<PluginWeb_File> files);
}
