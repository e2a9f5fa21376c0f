/*
 * Contracts through which box upload data is read: property definitions, column width and status
 * requirement, existing files with their property values, and per-project box settings.
 * Definitions and values both extend IBoxPropertyId, so a file's values can be paired with their
 * definitions by RPC_ID.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Build.Models;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Shared.RPC;

namespace Calbedex.Plugins.Core.Client.Build.Interfaces;

public interface IBoxData
{
    List<IBoxPropertyDefinition> GetPropertyDefinitions();

    int GetColumnWidthForPropertyId(RPC_ID propertyId);

    bool GetStatusRequired();

    List<IBoxFile> GetExistingFiles();
}

public interface IBoxFile
{
    /// <summary>
    /// ExternalId and MasterId are settable, so implementers must let callers assign them after
    /// creation.
    /// </summary>
    string ExternalId { get; set; }

    RPC_ID? MasterId { get; set; }

    List<IBoxPropertyValue> GetProperties();

    string GetExistingFileName();
}

public interface IBoxPropertyDefinition : IBoxPropertyId
{
    string GetPropertyName();

    List<FileAssetType> GetRequiredForAssetTypes();

    Models.PropertyType GetPropertyType();

    bool GetIsEditable();

    List<KeyValueStringString> GetListOptions();
}

public interface IBoxPropertyId
{
    RPC_ID GetPropertyId();
}

public interface IBoxPropertyValue : IBoxPropertyId
{
    string GetStringValue();

    DateTime? GetDateValue();

    KeyValueStringString GetListValue();
}

public interface IBoxSettings
{
    RPC_ID ProjectId { get; set; }

    bool HasBoxPage { get; set; }

    bool UploadAllHidden { get; set; }

    bool BoxUploadRequired { get; set; }

    /// <summary>
    /// Drawings and models each have their own list of allowed extensions.
    /// </summary>
    List<string> AllowedDrawingExtension { get; set; }

    List<string> AllowedModelExtension { get; set; }
}
