/*
 * Base for per-property upload handlers: subclasses give the property identity, asset types,
 * validation and the actual write, and this class runs the shared flow. The public TryApplyToFile
 * finds the file's property by master id, delegates to the protected overload, and only on success
 * recomputes the editable and required flags and then notifies dependent handlers. ApplyToAllFiles
 * instead creates a fresh property for each file and adds or updates it. Dependencies are
 * registered with AddRequiredDefinition and resolved through the selection's category manager.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Calbedex.Plugins.Core.Upload.Dialog.Properties;
using System.Collections.Generic;
using System.Linq;

public abstract class UploadFileHandler
{
  #region Internals
  private bool _enabled;
  /// <summary>
  /// Master ids of property definitions whose handlers are notified after this handler applies a
  /// value; duplicates are never stored.
  /// </summary>
  private readonly List<LongId> _requiredDefinitions = new List<LongId>();

  protected UploadFileHandler()
  {
  }

  protected bool GetEnabled() => _enabled;
  protected void SetEnabled(bool value) => _enabled = value;
  #endregion

  #region Settings

  public abstract string PropertyName();

  public abstract LongId PropertyDefinitionMasterId();

  public abstract FieldKind GetFieldKind();

  public abstract List<ResourceKind> RequiredForAssetTypes();

  public abstract int ColumnWidth();

  public abstract int MaxLength();

  public abstract bool IsVisible();

  public abstract PluginWeb_Property CreateProperty();

  public abstract void AddUploadTooling(ObjectSelection selection, List<PluginWeb_File> files);

  protected abstract bool TryApplyToFile(ObjectSelection selection, PluginWeb_File file, PluginWeb_Property property, object context, ref string error);

  public abstract bool ValidateFiles(ObjectSelection selection, List<PluginWeb_File> files);

  public abstract string GetDisplayValue(PluginWeb_File file);

  public abstract bool IsAvailable(ObjectSelection selection);

  public abstract bool TryGetDefault(ObjectSelection selection, PluginWeb_File file, out string reason);

  public abstract bool IsFolderAllowed(List<PluginWeb_Folder> folders, PluginWeb_File file);

  public virtual bool RequiresSave()
  {
    return false;
  }

  public virtual bool IsEditable()
  {
    return false;
  }

  public virtual string Description()
  {
    return string.Empty;
  }

  #endregion

  #region Logic

  public bool TryApplyToFile(ObjectSelection selection, PluginWeb_File file, object context, ref string error)
  {
    PluginWeb_Property property = FindPropertyForFile(file);
    if (property == null)
    {
      // A null file gives no property, so the message is built from string-table pieces with an
      // empty file name, because Concat treats null as empty.
      error = string.Concat(StringTable.Get(-260660073), file?.NativeCadName, StringTable.Get(-260644695), PropertyName(), StringTable.Get(-260644771));
      return false;
    }

    bool applied = TryApplyToFile(selection, file, property, context, ref error);
    if (applied)
    {
      // Flags are recomputed only after a successful apply; on failure the property keeps its
      // previous flags.
      property.IsEditable = TryGetDefault(selection, file, out string reason);
      property.EditableReason = reason;
      // If the selection or its category manager is null, IsFolderAllowed receives a null folder
      // list.
      property.IsRequired = IsFolderAllowed(selection?.GetCategoryManager()?.GetFolders(), file);
      // Dependents run last so they see the property with its updated flags.
      ApplyDependents(selection, file, context);
    }
    return applied;
  }

  public virtual bool GenerateImmediately()
  {
    return true;
  }

  public virtual List<CustomPropertyId> GetAdditionallySetPropertyUIDs()
  {
    return new List<CustomPropertyId>();
  }

  protected virtual void OnDependencyApplied(ObjectSelection selection, UploadFileHandler source, PluginWeb_File file, object context)
  {
  }

  public virtual void OnFileRemoved(PluginWeb_File file, PluginWeb_Property property)
  {
  }

  public void AddRequiredDefinition(LongId id)
  {
    if (!_requiredDefinitions.Contains(id))
      _requiredDefinitions.Add(id);
  }

  public virtual List<PluginWeb_File> GetSupported(List<PluginWeb_File> files)
  {
    // Keeps files whose asset type is in RequiredForAssetTypes, which is called again for each
    // file.
    return files.Where(MatchesAssetType).ToList();
  }

  public void ApplyToAllFiles(ObjectSelection selection, List<PluginWeb_File> files)
  {
    files.ForEach(file =>
    {
      // Each file gets its own new property, so no instance is shared between files.
      PluginWeb_Property property = CreateProperty();
      property.IsEditable = TryGetDefault(selection, file, out string reason);
      property.EditableReason = reason;
      property.IsRequired = IsFolderAllowed(selection?.GetCategoryManager()?.GetFolders(), file);
      PropertyListHelper.AddOrUpdate(file.Properties, property);
    });
  }

  public virtual bool TryGetSpecialValue(PluginWeb_File file, PluginWeb_Property property, out string reason)
  {
    // Only required properties are checked; an empty display value fails with a message built from
    // the property name.
    if (property.IsRequired)
    {
      if (string.IsNullOrEmpty(GetDisplayValue(file)))
      {
        reason = MessageFactory.FromValue(PropertyName()).ToText();
        return false;
      }
    }
    reason = string.Empty;
    return true;
  }

  /// <summary>
  /// Returns null for a null file, otherwise the first property whose master id matches this
  /// handler's.
  /// </summary>
  protected PluginWeb_Property FindPropertyForFile(PluginWeb_File file) => file?.Properties.Find(MatchProperty);

  protected void ApplyDependents(ObjectSelection selection, PluginWeb_File file, object context)
  {
    // This early return comes before the null guard, so selection may be null when no dependencies
    // are registered.
    if (_requiredDefinitions.Count <= 0)
      return;

    ArgumentGuard.ThrowIfNull(selection, StringTable.Get(-260644739), StringTable.Get(-260644760));
    foreach (UploadFileHandler handler in selection.GetCategoryManager().FindHandlers(h => _requiredDefinitions.Contains(h.PropertyDefinitionMasterId())))
    {
      // Skips this handler when its own id is in the list, so it is not notified of its own apply.
      if (handler == this)
        continue;

      Logger.Log(PropertyName() + StringTable.Get(-260644819) + handler.PropertyName() + StringTable.Get(-260640829) + file.NativeCadName, null);
      handler.OnDependencyApplied(selection, this, file, context);
    }
  }

  public virtual IEnumerable<PluginWeb_File> GetIllustratedProcessedProps(ObjectSelection selection, List<PluginWeb_File> files)
  {
    return Enumerable.Empty<PluginWeb_File>();
  }

  #endregion

  #region Utilities

  private bool MatchesAssetType(PluginWeb_File file) => RequiredForAssetTypes().Contains(file.FileAssetType);

  /// <summary>
  /// Both ids are compared as long values.
  /// </summary>
  private bool MatchProperty(PluginWeb_Property t) => (long)t.PropertyDefinitionMasterID == (long)PropertyDefinitionMasterId();

  #endregion
}

internal static class PropertyConverterExtensions
{
  public static List<PluginWeb_Property> ToPropertyList(this List<PririLorPropertyModel> all)
  {
    // Each model is passed as both arguments of From.
    return all.ConvertAll(e => PluginWeb_Property.From(e, e));
  }

  public static List<PluginWeb_Property> ToPropertyList(this List<IProjectView> all, List<IStampedItem> inputList)
  {
    // A null input list yields null; a stamped item with no view of the same identifier passes
    // null as the first argument of From.
    return inputList?.ConvertAll(e => PluginWeb_Property.From(all.FirstOrDefault(t => (long)t.GetIdentifier() == (long)e.GetIdentifier()), e));
  }
}
