/*
 * Request-derived message carrying a list of FileDetails; the list is null until it is assigned.
 */
using System.Collections.Generic;
using System.Web;

internal sealed class FileResponseBatch:FileRequestBase
{
    public List<FileDetails> FileResponses;
   
}
