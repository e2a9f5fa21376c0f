/*
 * An abstract upload item whose identity fields are copied from a PluginWeb_File at construction.
 * The native CAD name is readonly afterwards. Descriptive metadata such as notes, ordering,
 * naming, folder, preview and attachment start unset and change only through the public Update
 * methods, which forward to private setters or properties. Building model id and external id are
 * the only copied values that also have public setters.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;

public abstract class FileUploadItem {
private string displayName;
public readonly string NativeCadName;
private string title;
private string fileName;
private string nativeGuid;
private long buildingModelId;
private string externalId;
private ResourceKind assetType;
private string notes;
private int? sortOrder;
private ModelRecord2 folder;
private ItemConverter preview;
private aun attachment;

protected FileUploadItem(PluginWeb_File file) {
NativeCadName = file.NativeCadName;
SetNativeGuid(file.NativeFileGuid);
// The file's value is cast to long before it is stored.
SetBuildingModelId((long) file.BuildingModelId);
ExternalId = file.BuildingModelExternalId;
AssetType = file.FileAssetType;
SetFileName(file.FileName);
}

public string GetDisplayName () {
return displayName;
}

private void SetDisplayName (string value) {
displayName = value;
}

public string Title {
get {
return title;
}
private set {
title = value;
}
}

public string GetFileName () {
return fileName;
}

private void SetFileName(string value) {
fileName = value;
}

public string GetNativeGuid () {
return nativeGuid;
}

private void SetNativeGuid(string value) {
nativeGuid = value;
}

public long GetBuildingModelId () {
return buildingModelId;
}

public void SetBuildingModelId(long value) {
buildingModelId = value;
}

public string ExternalId {
get {
return externalId;
}
set {
externalId = value;
}
}

public ResourceKind AssetType {
get {
return assetType;
}
private set {
assetType = value;
}
}

public string GetNotes () {
return notes;
}

private void SetNotes(string value) {
notes = value;
}

public int? GetSortOrder () {
return sortOrder;
}

/// <summary>
/// A null value means no sort order has been set.
/// </summary>
private void SetSortOrder (int? value) {
sortOrder = value;
}

public ModelRecord2 Folder {
get {
return folder;
}
private set {
folder = value;
}
}

public ItemConverter Preview {
get {
return preview;
}
private set {
preview = value;
}
}

public aun GetAttachment () {
return attachment;
}

private void SetAttachment (aun value) {
attachment = value;
}

/// <summary>
/// These Update methods are the only public way to change the privately set metadata.
/// </summary>
public void UpdateNotes (string value) {
SetNotes(value);
}

public void UpdateSortOrder (int? value) {
SetSortOrder (value);
}

public void UpdateDisplayName (string value) {
SetDisplayName (value);
}

public void UpdateTitle (string value) {
Title = value;
}

public void UpdateFolder (ModelRecord2 value) {
Folder = value;
}

public void UpdatePreview (ItemConverter value) {
Preview = value;
}

public void UpdateAttachment (aun value) {
SetAttachment (value);
}
}
