/*
 * Carries one location image for posting: its raw bytes in Data, a type enum, a file name and
 * string-pair metadata. Only BinaryStoreGuid is marked optional in serialized data. Data and
 * Metadata store whatever array or list is assigned, and either may be null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
  public class PostLocationImage
  {
    List<KeyValueShared> _metadata;
    byte[] _data;
    LocationImageTypeEnum _type;
    string _fileName;
    string _binaryStoreGuid;

    public List<KeyValueShared> Metadata { get => _metadata; set => _metadata = value; }
    public byte[] Data { get => _data; set => _data = value; }
    public LocationImageTypeEnum Type { get => _type; set => _type = value; }
    public string FileName { get => _fileName; set => _fileName = value; }
    [DataMember(IsRequired = false)]
    public string BinaryStoreGuid { get => _binaryStoreGuid; set => _binaryStoreGuid = value; }
  }
}
