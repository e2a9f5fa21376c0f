/*
 * Shows a wizard page listing what an export will add, update and delete. The panel keeps a
 * PanelViewModel as its DataContext. BeginLoad hands the view model three TextBlocks, locks the
 * export options and queues RefreshOnDispatcher on the thread pool with the panel's Dispatcher.
 * Refresh then rebuilds the blocks' inlines from the DrawingExportJob: the drawing itself,
 * dimensions without a prefix, and each view sorted by its action. A checkbox handler writes the
 * lock state back to the options, and the Next button is forwarded to subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using ExportAction = Wizard.DrawingExportJob.dje_qQGJJM8TPHA4GD9W8T8A7HCDNNWJFDENFG7KP3MBAQK95G7EMHSBA_ejd.dje_qWRGVZRFJ346RXSJFKMG4JLG6L2X77HDK5RB5R4RXLRYT796QS6XQ_ejd;

namespace Wizard{
public sealed partial class OptionsPanel : UserControl, IUploadView, IPropertyNotifier{
private RoutedEventHandler _nextRequested;
private UploadCompletedHandler _refreshHandlers;
public event UploadCompletedHandler ContentChanged;
public event EventHandler Dismissed;
/// <summary>
/// The view model becomes the DataContext before InitializeComponent, so GetViewModel and Options
/// can be used as soon as construction ends.
/// </summary>
public OptionsPanel(){SetViewModel(new PanelViewModel());InitializeComponent();}
public void OnActivated(){}
public void OnDeactivated(){}
public string Title => Messages.GetString(136302611);
public bool BackEnabled => false;
public bool NextEnabled => false;
public DrawingExportJob Options{get => GetViewModel().Options; set => GetViewModel().Options = value;}
public PanelViewModel GetViewModel(){return (PanelViewModel)DataContext;}
public void SetViewModel(PanelViewModel viewModel){DataContext = viewModel;}
public void AddNextRequested(RoutedEventHandler handler){_nextRequested += handler;}
public void RemoveNextRequested(RoutedEventHandler handler){_nextRequested -= handler;}
public void AddRefreshHandler(UploadCompletedHandler handler){_refreshHandlers += handler;}
public void RemoveRefreshHandler(UploadCompletedHandler handler){_refreshHandlers -= handler;}
/// <summary>
/// The three TextBlocks must be assigned before the refresh is queued, because Refresh clears all
/// three without null checks. The panel's Dispatcher is passed as the work item's state.
/// </summary>
public void BeginLoad(){var viewModel = GetViewModel();viewModel.AddTb = AddText;GetViewModel().DeleteTb = DeleteText;GetViewModel().UpdateTb = UpdateText;Options.SetLocked(true);ThreadPool.QueueUserWorkItem(new WaitCallback(GetViewModel().RefreshOnDispatcher), Dispatcher);}
private void OnNextClick(object sender, RoutedEventArgs e){_nextRequested?.Invoke(sender, e);}
private void OnContentEdited(object sender, RoutedEventArgs e){RaiseContentChanged();}
/// <summary>
/// An indeterminate checkbox (IsChecked null) counts as locked. Nothing happens while Options is
/// unset.
/// </summary>
private void OnLockChanged(object sender, RoutedEventArgs e){var checkBox = sender as CheckBox;if (Options == null) return;if (checkBox.IsChecked.HasValue){Options.SetLocked(checkBox.IsChecked.Value);}else{Options.SetLocked(true);}}
public void RaiseContentChanged(){ContentChanged?.Invoke();}
public sealed class PanelViewModel : NotifyingBase, IPropertyNotifier{
private TextBlock _addTb;private TextBlock _updateTb;private TextBlock _deleteTb;private DrawingExportJob _options;
/// <summary>
/// If a block is null, the count comparison is lifted to null and the property returns false.
/// </summary>
public bool UpdateVisible=> UpdateTb?.Inlines.Count > 0;public bool DeleteVisible=> DeleteTb?.Inlines.Count > 0;public bool AddVisible=> AddTb?.Inlines.Count > 0;
/// <summary>
/// Assigning the same block again does nothing. A new block is stored, then the helper runs once
/// for each of two looked-up strings.
/// </summary>
public TextBlock AddTb{get=>_addTb;set{if (_addTb == value) return;_addTb = value;__ncf27cc8e46ab406457087d6a(Messages.GetString(136302827));__ncf27cc8e46ab406457087d6a(Messages.GetString(136302847));}}
public TextBlock UpdateTb{get=>_updateTb;set{if (_updateTb == value) return;_updateTb = value;__ncf27cc8e46ab406457087d6a(Messages.GetString(136302734));__ncf27cc8e46ab406457087d6a(Messages.GetString(136302751));}}
public TextBlock DeleteTb{get=>_deleteTb;set{if (_deleteTb == value) return;_deleteTb = value;__ncf27cc8e46ab406457087d6a(Messages.GetString(136302763));__ncf27cc8e46ab406457087d6a(Messages.GetString(136302780));}}
public DrawingExportJob Options{get => _options; set => _options = value;}
/// <summary>
/// The state must be the Dispatcher queued by BeginLoad, or the cast throws. Refresh is handed to
/// __ncf0a596f5a75b2d794c7d9b7 together with that dispatcher. The helper then runs for three
/// looked-up strings.
/// </summary>
internal override void RefreshOnDispatcher(object state){var dispatcher = (Dispatcher)state;__ncf0a596f5a75b2d794c7d9b7(dispatcher, new Action(Refresh));__ncf27cc8e46ab406457087d6a(Messages.GetString(136302847));__ncf27cc8e46ab406457087d6a(Messages.GetString(136302780));__ncf27cc8e46ab406457087d6a(Messages.GetString(136302751));}
/// <summary>
/// Adds the text as one Run, wrapped in Bold when bold is set, and optionally a LineBreak after it.
/// </summary>
void AddInline(TextBlock target, string text, bool lineBreak, bool bold){if (bold){target.Inlines.Add(new Bold(new Run(text)));}else{target.Inlines.Add(new Run(text));}if (lineBreak){target.Inlines.Add(new LineBreak());}}
/// <summary>
/// The drawing entry goes under Update when FileNaming.huw returns a name and under Add when it
/// does not. It goes under Delete when there is a name but no SourceId. Dimensions and views are
/// joined with separators, and the last two characters of each joined text are cut off. Views whose
/// action is not New, Update or Delete are skipped. ToDictionary throws if two files share an
/// ExternalID. For example, views A (New) and B (Delete) give one entry each in the Add block and
/// the Delete block, each under the views header.
/// </summary>
void Refresh(){AddTb.Inlines.Clear();UpdateTb.Inlines.Clear();DeleteTb.Inlines.Clear();bool hasBoxFiles = Options.CadSettings != null && Options.CadSettings.HasBoxPage && Options.Files.Any();var boxPaths = new Dictionary<string, string>();if (hasBoxFiles){boxPaths = Options.Files.ToDictionary(file => file.ExternalID, file => file.Path + Messages.GetString(136233738) + file.Name);}string existingName, boxSuffix, drawingName;if (Options.IncludeDrawings){existingName = FileNaming.huw(Options);boxSuffix = hasBoxFiles && boxPaths.ContainsKey(string.Empty) ? Messages.GetString(136302664) + boxPaths[string.Empty] : string.Empty;if (Options.SourceId.HasValue){drawingName = PathHelper.jnv(Options.ActiveModel, Options.SourceId.Value)?.Name;if (existingName != null){AddInline(UpdateTb, Messages.GetString(136302683), true, true);AddInline(UpdateTb, drawingName + boxSuffix, true, false);}else{AddInline(AddTb, Messages.GetString(136302683), true, true);AddInline(AddTb, drawingName + boxSuffix, true, false);}}else if (existingName != null){AddInline(DeleteTb, Messages.GetString(136302689), true, true);if (boxSuffix != null){AddInline(DeleteTb, boxSuffix, true, false);}}}var missingDimensions = new StringBuilder();foreach (var dimension in Options.Dimensions){if (dimension.Prefix == null) missingDimensions.Append(dimension.Suffix + Messages.GetString(136248525));}if (missingDimensions.Length > 0){AddInline(AddTb, Messages.GetString(136302696), true, true);AddInline(AddTb, missingDimensions.ToString(0, missingDimensions.Length - 2), true, false);}var viewsHeader = Messages.GetString(136302714);var updatedViews = new StringBuilder();var addedViews = new StringBuilder();var deletedViews = new StringBuilder();foreach (var view in Options.ViewItems){var entry = hasBoxFiles && boxPaths.ContainsKey(view.Guid) ? view.Name + Messages.GetString(136302664) + boxPaths[view.Guid] + Messages.GetString(136302604) : view.Name + Messages.GetString(136248525);switch (view.Action){case ExportAction.New: addedViews.Append(entry); break;case ExportAction.Update: updatedViews.Append(entry); break;case ExportAction.Delete: deletedViews.Append(entry); break;}}if (addedViews.Length > 0){AddInline(AddTb, viewsHeader, true, true);AddInline(AddTb, addedViews.ToString(0, addedViews.Length - 2), true, false);}if (updatedViews.Length > 0){AddInline(UpdateTb, viewsHeader, true, true);AddInline(UpdateTb, updatedViews.ToString(0, updatedViews.Length - 2), true, false);}if (deletedViews.Length > 0){AddInline(DeleteTb, viewsHeader, true, true);AddInline(DeleteTb, deletedViews.ToString(0, deletedViews.Length - 2), true, false);}}
}
}}
