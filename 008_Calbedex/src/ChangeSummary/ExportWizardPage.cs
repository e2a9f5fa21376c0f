/*
 * Drives a three-step selection of site, then building, then model, and turns the final choice
 * into export options in the shared DrawingPackage. The page's selection handlers clear the lists
 * below the changed one and queue ExportViewModel loaders on the thread pool. Each loader calls
 * ExportService, puts placeholder entries first, preselects whatever matches the saved settings
 * and then enables its list. Setting NextEnabled posts the view model's change event back through
 * the context it captured, and the page relays that event as PageChanged. SaveSelection then reads
 * the selections, checks the model path against projectId, copies ids and settings into Options
 * and raises Saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Calbedex.Plugins.Core.Config;
using Calbedex.Plugins.Core.Extensions;
using Calbedex.Plugins.Core.Helpers;
using Calbedex.Plugins.Core.Structure;
using Calbedex.Plugins.Tekla2019.Extensions;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace ChangeSummary
{
	public sealed partial class ExportWizardPage : UserControl, IDrawingView, IViewModel
	{
		private readonly bool isInDesignMode;

		/// <summary>
		/// Raised after OnUseNewUploadClick has stored the new-upload flag in the user
		/// configuration.
		/// </summary>
		public Action ConfigChanged;

		/// <summary>
		/// Relayed by OnMessageRaised, always with this page as the sender.
		/// </summary>
		public EventHandler<ExportWizardPage.MessageEventArgs> MessageRaised;

		/// <summary>
		/// Outside the designer, creates the view model and makes it the DataContext that every
		/// GetViewModel call casts back. It also subscribes to the view model's change event so
		/// that event surfaces as PageChanged. In design mode no view model exists, and among the
		/// members here only the Options setter checks for that.
		/// </summary>
		public ExportWizardPage()
		{
			this.InitializeComponent();
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				ExportWizardPage.ExportViewModel viewModel = new ExportWizardPage.ExportViewModel();
				base.DataContext = viewModel;
				this.GetViewModel().AddChangeListener(new EventHandler(this.OnViewModelChanged));
			}
		}

		/// <summary>
		/// Raised at the end of SaveSelection once Options has been filled; SaveSelection does
		/// nothing at all when no handler is attached.
		/// </summary>
		public event SavedHandler Saved;

		public event EventHandler PageChanged;

		/// <summary>
		/// Forwards to the view model's DrawingPackage, so the page and the background loaders read
		/// and write the same object.
		/// </summary>
		public DrawingPackage Options
		{
			get
			{
				return this.GetViewModel().Options;
			}
			set
			{
				if (this.GetViewModel() != null)
				{
					this.GetViewModel().Options = value;
				}
			}
		}

		public string Title
		{
			get
			{
				return StringTable.Get(2141027664);
			}
		}

		public void ResetView()
		{
		}

		/// <summary>
		/// Casts DataContext; returns null when it is unset and throws if an object of another type
		/// was assigned.
		/// </summary>
		public ExportWizardPage.ExportViewModel GetViewModel()
		{
			return (ExportWizardPage.ExportViewModel)base.DataContext;
		}

		public void SetDataContext(ExportWizardPage.ExportViewModel value)
		{
			this.DataContext = value;
		}

		public bool NextEnabled
		{
			get
			{
				return this.GetViewModel().NextEnabled;
			}
		}

		public bool IsInDesignMode()
		{
			return this.isInDesignMode;
		}

		public void ResetState()
		{
		}

		/// <summary>
		/// Copies the current site, building and model choices into Options. It stops with a
		/// message box or a log entry at the first failing step, so Saved fires only when every
		/// step succeeded.
		/// </summary>
		public void SaveSelection()
		{
			if (this.Saved != null)
			{
				// SelectedSite must be a SiteInfo here; a Placeholder entry from LoadExportData
				// would make this cast throw.
				int siteId = ((SiteInfo)this.GetViewModel().SelectedSite).Id;
				string siteCode = ((SiteInfo)this.GetViewModel().SelectedSite).Code;
				int accountId = ((SiteInfo)this.GetViewModel().SelectedSite).AccountId;
				int buildingId = ((BuildingInfo)this.GetViewModel().SelectedBuilding).GetId();
				int parentId = ((BuildingInfo)this.GetViewModel().SelectedBuilding).GetParentId();
				ModelItem modelItem = (ModelItem)this.GetViewModel().SelectedModelItem;
				ModelInfo modelInfo = modelItem.GetModel();
				// A model item without a ModelInfo, such as the leading entries built by
				// CreateModelItems, yields model id 0.
				int modelId = ((modelInfo != null) ? modelInfo.GetId() : 0);
				ModelInfo linkedModel = modelItem.GetModel();
				string modelPath = ((linkedModel != null) ? linkedModel.GetFileInfo() : null)?.GetModelPath();
				// projectId holds Options.ModelPath as read by LoadExportData, so this rejects a
				// linked model whose stored path differs from it; a missing path passes.
				if (modelPath != null && modelPath != this.GetViewModel().projectId)
				{
					MessageBox.Show(StringTable.Get(2141027711));
				}
				else
				{
					ExportService service = this.GetViewModel().Options.CreateReference();
					Settings settings;
					// For an already uploaded package a blank Settings object replaces the service
					// call, so the blank-guid and no-confirmation branches below apply.
					if (this.GetViewModel().Options.IsUploaded)
					{
						settings = new Settings();
						settings.SetGuid(string.Empty);
						settings.SetRequiresConfirmation(false);
						settings.SetConfirmationText(string.Empty);
						settings.Title = string.Empty;
					}
					else
					{
						settings = service.GetSettings(siteId, buildingId, new int?(modelId), this.GetViewModel().projectId, this.GetViewModel().projectName);
					}
					// Null settings end the save with only a log entry, and Saved is not raised.
					if (settings == null)
					{
						Logger.Entry entry = Logger.Create(StringTable.Get(2141027809), null);
						Logger.Write(entry, null);
					}
					else
					{
						string guid = settings.GetGuid();
						// A whitespace-only guid counts as none. For example, '  ' becomes null,
						// so ProjectDescription receives null while Content receives a freshly
						// generated GUID.
						if (guid != null && guid.Trim() == string.Empty)
						{
							guid = null;
						}
						string content = guid ?? Guid.NewGuid().ToString();
						ChangeSet changeSet = service.GetChangeSet(buildingId, new int?(modelId));
						// The change set's stored XML is loaded into Options before the
						// confirmation prompt, so answering No still leaves that XML applied.
						if (changeSet.GetModelInfo()?.GetFileInfo()?.GetXml() != null)
						{
							Options.LoadFromXml(changeSet.GetModelInfo().GetFileInfo().GetXml());
						}
						if (settings.RequiresConfirmation() && MessageBox.Show(settings.GetConfirmationText(), settings.Title, MessageBoxButton.YesNo) == MessageBoxResult.No)
						{
							return;
						}
						// From here on Options is modified even if a later step returns early. A
						// failed account or upload-settings lookup therefore leaves these values
						// in place without raising Saved.
						Options.PageCount = siteId;
						Options.LastError = siteCode;
						Options.Revision = accountId;
						Options.NextSheetNumber = buildingId;
						Options.NextViewNumber = parentId;
						Options.NextPageNumber = modelId;
						Options.ProjectDescription = guid;
						Options.ProjectAuthor = modelPath;
						Options.Title = modelItem.GetFileName();
						// When an uploader instance exists, the selected account determines
						// Options.ProjectName; any failure there shows a message and stops before
						// Content is set.
						if (ModelUploader.Instance != null)
						{
							try
							{
								ModelUploader.Instance.SelectAccount(accountId);
								Options.ProjectName = ModelUploader.Instance.GetProjectName();
							}
							catch (Exception)
							{
								MessageBox.Show(StringTable.Get(2141027771));
								return;
							}
						}
						// Upload settings are fetched only when a project name is known, either
						// from the uploader above or already present in Options.
						if (!string.IsNullOrWhiteSpace(Options.ProjectName))
						{
							try
							{
								ExportClient client = new ExportClient(Options.ProjectNumber, 0L, Options.ProjectName);
								Options.UploadSettings = client.GetUploadSettings(accountId, new int?(modelId));
							}
							catch (Exception ex)
							{
								// The exception type picks the message: service messages are shown
								// verbatim, while access denial and all other errors get fixed
								// table strings. Every case ends the save.
								if (ex is ExportClient.MessageException)
								{
									MessageBox.Show(ex.Message);
								}
								else if (ex is ExportClient.AccessDeniedException)
								{
									MessageBox.Show(StringTable.Get(2140939536));
								}
								else
								{
									MessageBox.Show(StringTable.Get(2141027809));
								}
								return;
							}
						}
						// Content is assigned after all early returns, so it changes only on a
						// save that goes on to raise Saved.
						Options.Content = content;
						this.Saved();
					}
				}
			}
		}

		/// <summary>
		/// Empties and disables the site list on the calling thread, then loads it on the thread
		/// pool; LoadExportData enables the list again when done.
		/// </summary>
		public void LoadSites()
		{
			this.GetViewModel().Sites = new List<object>();
			this.GetViewModel().SitesEnabled = false;
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().LoadExportData), base.Dispatcher);
		}

		protected void OnMessageRaised(object sender, ExportWizardPage.MessageEventArgs e)
		{
			EventHandler<ExportWizardPage.MessageEventArgs> eventHandler = this.MessageRaised;
			if (eventHandler != null)
			{
				eventHandler(this, e);
			}
		}

		/// <summary>
		/// Relays the view model's change event, which NextEnabled posts on every actual change, as
		/// PageChanged.
		/// </summary>
		private void OnViewModelChanged(object sender, EventArgs e)
		{
			EventHandler eventHandler = this.PageChanged;
			if (eventHandler != null)
			{
				eventHandler(sender, e);
			}
		}

		/// <summary>
		/// A new site invalidates everything below it: buildings, models and Next are cleared and
		/// disabled before RefreshBuildingsSelection reloads the buildings in the background.
		/// </summary>
		private void OnSiteSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.GetViewModel().Buildings = new List<BuildingInfo>();
			this.GetViewModel().BuildingsEnabled = false;
			this.GetViewModel().BuildingModels = new List<ModelItem>();
			this.GetViewModel().BuildingModelsEnabled = false;
			this.GetViewModel().NextEnabled = false;
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().RefreshBuildingsSelection));
		}

		private void OnBuildingSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.GetViewModel().BuildingModels = new List<ModelItem>();
			this.GetViewModel().BuildingModelsEnabled = false;
			// Changing the building also clears the package's guid lock.
			Options.IsGuidLocked = false;
			this.GetViewModel().NextEnabled = false;
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().LoadBuildingModels));
		}

		private void OnModelSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Events that only remove a selection do not trigger a settings reload.
			if (e.AddedItems.Count > 0)
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().LoadModelSettings));
			}
		}

		/// <summary>
		/// Stores the flag in the user configuration before notifying ConfigChanged, so listeners
		/// already see the new value.
		/// </summary>
		private void OnUseNewUploadClick(object sender, RoutedEventArgs e)
		{
			UserConfig.SetProperty<bool>(config => config.UseNewUpload, true);
			if (this.ConfigChanged != null)
			{
				this.ConfigChanged();
			}
		}

		private void OnHelpLinkClick(object sender, RoutedEventArgs e)
		{
			// Hands the table string to Process.Start, which opens it with the system's default
			// handler.
			Process.Start(StringTable.Get(2141020744));
		}

		public sealed class MessageEventArgs : EventArgs
		{
			public string Message { get; set; }
		}

		/// <summary>
		/// Holds the lists, selections and enable flags bound by the page, and the loaders that
		/// fill them from thread-pool threads. Each setter returns early on an equal value and
		/// otherwise raises a property-changed notification under a name taken from the string
		/// table.
		/// </summary>
		public sealed class ExportViewModel : NotifyBase, IViewModel
		{
			private object selectedSite;

			private object selectedBuilding;

			private object selectedModelItem;

			private bool sitesEnabled;

			private bool buildingsEnabled;

			private bool buildingModelsEnabled;

			private bool nextEnabled;

			private string accountRestrictions;

			private string message;

			private SavedSettings exportSettings;

			/// <summary>
			/// Delegate behind AddChangeListener and RemoveChangeListener; NextEnabled invokes it
			/// through asyncOperation.
			/// </summary>
			private EventHandler changed;

			/// <summary>
			/// Set by LoadExportData to Options.ModelPath. SaveSelection compares the selected
			/// model's path against it, and the settings lookups receive it.
			/// </summary>
			public string projectId;

			/// <summary>
			/// Set by LoadExportData to a hash of Options.Model. It serves as a saved-settings
			/// lookup key and is compared with model file names in CreateModelItems.
			/// </summary>
			public string projectName;

			private List<object> sites = new List<object>();

			private List<BuildingInfo> buildings = new List<BuildingInfo>();

			private List<ModelItem> buildingModels = new List<ModelItem>();

			/// <summary>
			/// Captures the synchronization context current when the view model is created, here
			/// the page constructor's thread. Callbacks posted through it run there even when the
			/// property is set from a worker.
			/// </summary>
			private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

			/// <summary>
			/// Adds a handler without a lock. It combines against the value it read and swaps only
			/// if the field still holds that value; if another thread changed the field in between,
			/// it retries with the newer value.
			/// </summary>
			public void AddChangeListener(EventHandler value)
			{
				EventHandler eventHandler = this.changed;
				EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
					eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.changed, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}

			/// <summary>
			/// Same compare-and-swap loop as AddChangeListener, using Delegate.Remove; removing a
			/// handler that is not subscribed leaves the list unchanged.
			/// </summary>
			public void RemoveChangeListener(EventHandler value)
			{
				EventHandler eventHandler = this.changed;
				EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
					eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.changed, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}

			public DrawingPackage Options { get; set; }

			/// <summary>
			/// List setters compare by reference, so assigning a fresh list always notifies, while
			/// changing the current list in place does not.
			/// </summary>
			public List<object> Sites
			{
				get
				{
					return this.sites;
				}
				set
				{
					if (this.sites == value)
					{
						return;
					}
					this.sites = value;
					this.RaisePropertyChanged(StringTable.Get(2141028074));
				}
			}

			public string AccountRestrictions
			{
				get
				{
					return this.accountRestrictions;
				}
				set
				{
					if (this.accountRestrictions == value)
					{
						return;
					}
					this.accountRestrictions = value;
					this.RaisePropertyChanged(StringTable.Get(2141028070));
				}
			}

			public List<BuildingInfo> Buildings
			{
				get
				{
					return this.buildings;
				}
				set
				{
					if (this.buildings == value)
					{
						return;
					}
					this.buildings = value;
					this.RaisePropertyChanged(StringTable.Get(2141027980));
				}
			}

			public List<ModelItem> BuildingModels
			{
				get
				{
					return this.buildingModels;
				}
				set
				{
					if (this.buildingModels == value)
					{
						return;
					}
					this.buildingModels = value;
					this.RaisePropertyChanged(StringTable.Get(2141028028));
				}
			}

			public bool SitesEnabled
			{
				get
				{
					return this.sitesEnabled;
				}
				set
				{
					if (this.sitesEnabled == value)
					{
						return;
					}
					this.sitesEnabled = value;
					this.RaisePropertyChanged(StringTable.Get(2141028007));
				}
			}

			public bool BuildingsEnabled
			{
				get
				{
					return this.buildingsEnabled;
				}
				set
				{
					if (this.buildingsEnabled == value)
					{
						return;
					}
					this.buildingsEnabled = value;
					this.RaisePropertyChanged(StringTable.Get(2141028180));
				}
			}

			public bool BuildingModelsEnabled
			{
				get
				{
					return this.buildingModelsEnabled;
				}
				set
				{
					if (this.buildingModelsEnabled == value)
					{
						return;
					}
					this.buildingModelsEnabled = value;
					this.RaisePropertyChanged(StringTable.Get(2141028221));
				}
			}

			public SavedSettings ExportSettings
			{
				get
				{
					return this.exportSettings;
				}
				set
				{
					if (this.exportSettings == value)
					{
						return;
					}
					this.exportSettings = value;
					this.RaisePropertyChanged(StringTable.Get(2141028121));
				}
			}

			/// <summary>
			/// Besides two property notifications, each actual change posts the changed event to
			/// the captured context, which the page turns into PageChanged.
			/// </summary>
			public bool NextEnabled
			{
				get
				{
					return this.nextEnabled;
				}
				set
				{
					if (this.nextEnabled == value)
					{
						return;
					}
					this.nextEnabled = value;
					this.RaisePropertyChanged(StringTable.Get(2141028108));
					this.RaisePropertyChanged(StringTable.Get(2141028152));
					this.asyncOperation.Post(delegate(object _)
					{
						EventHandler eventHandler = this.changed;
						if (eventHandler == null)
						{
							return;
						}
						eventHandler(null, null);
					}, null);
				}
			}

			public object SelectedSite
			{
				get
				{
					return this.selectedSite;
				}
				set
				{
					if (this.selectedSite == value)
					{
						return;
					}
					this.selectedSite = value;
					this.RaisePropertyChanged(StringTable.Get(2141028142));
				}
			}

			public object SelectedBuilding
			{
				get
				{
					return this.selectedBuilding;
				}
				set
				{
					if (this.selectedBuilding == value)
					{
						return;
					}
					this.selectedBuilding = value;
					this.RaisePropertyChanged(StringTable.Get(2141028307));
				}
			}

			public object SelectedModelItem
			{
				get
				{
					return this.selectedModelItem;
				}
				set
				{
					if (this.selectedModelItem == value)
					{
						return;
					}
					this.selectedModelItem = value;
					this.RaisePropertyChanged(StringTable.Get(2141028292));
					this.RaisePropertyChanged(StringTable.Get(2141028332));
				}
			}

			public string Message
			{
				get
				{
					return this.message;
				}
				set
				{
					if (this.message == value)
					{
						return;
					}
					this.message = value;
					this.RaisePropertyChanged(StringTable.Get(2141028242));
				}
			}

			/// <summary>
			/// Fetches saved settings for site 0 and model 0, builds the site entries behind a
			/// placeholder when needed, preselects the saved site and puts role names in front of
			/// each site name. Unexpected failures go to ErrorHandler, and SitesEnabled is turned
			/// back on in every case.
			/// </summary>
			internal override void LoadExportData(object state)
			{
				SavedSettings settings = null;
				this.projectId = Options.ModelPath;
				this.projectName = HashCalculator.Compute(Options.Model);
				ExportService service = Options.CreateReference();
				try
				{
					// A failed settings lookup is ignored and leaves settings null, so no site is
					// preselected.
					try
					{
						settings = service.GetSavedSettings(0, projectId, projectName, 0);
					}
					catch (Exception)
					{
					}
					this.ExportSettings = settings;
					List<object> list = new List<object>();
					try
					{
						List<SiteInfo> siteList = service.GetSites();
						// Example: three sites give a placeholder plus the three sites; one site
						// gives just that site, which list[0] then selects; no sites or a failed
						// call each give a single placeholder.
						if (siteList.Count > 1)
						{
							list.Add(new Placeholder<string>(StringTable.Get(2141028236)));
						}
						else if (siteList.Count == 0)
						{
							list.Add(new Placeholder<string>(StringTable.Get(2141028272)));
						}
						list.AddRange(siteList);
					}
					catch (Exception)
					{
						list.Add(new Placeholder<string>(StringTable.Get(2141027402)));
					}
					// The first entry is the default; it is replaced only when the saved settings
					// name a non-zero site id that appears in the list.
					object selected = list[0];
					if (settings != null && settings.GetSiteId() != 0)
					{
						foreach (object item in list)
						{
							SiteInfo site = item as SiteInfo;
							if (site != null && site.Id == settings.GetSiteId())
							{
								selected = site;
								break;
							}
						}
					}
					foreach (object item in list)
					{
						SiteInfo site = item as SiteInfo;
						if (site != null)
						{
							StringBuilder msg = new StringBuilder();
							// Role display names are deduplicated, joined with a separator, passed
							// through three fixed replacements and written in front of the site's
							// own Name. A site with no roles keeps its name.
							foreach (string text in site.Roles.Select(role => EnumLocalizer.GetDisplayName(role)).Distinct<string>())
							{
								if (msg.Length > 0)
								{
									msg.Append(StringTable.Get(2140949585));
								}
								string text2 = text.ToString().Replace(StringTable.Get(2141027444), StringTable.Get(2141027430)).Replace(StringTable.Get(2141027348), StringTable.Get(2141027334))
									.Replace(StringTable.Get(2141027370), StringTable.Get(2141027551));
								msg.Append(text2);
							}
							if (msg.Length > 0)
							{
								site.Name = msg.ToString() + StringTable.Get(2140951371) + site.Name;
							}
						}
					}
					this.SelectedSite = selected;
					this.Sites = list;
					if (settings != null)
					{
						this.AccountRestrictions = settings.GetAccountRestrictions();
					}
				}
				catch (Exception ex)
				{
					ErrorHandler.Handle(ex, service);
				}
				this.SitesEnabled = true;
			}

			/// <summary>
			/// Does nothing unless a real SiteInfo is selected. Uploaded packages use the
			/// project-matching building lookup, and all others use the saved-settings one.
			/// </summary>
			internal void RefreshBuildingsSelection(object state)
			{
				SiteInfo site = this.SelectedSite as SiteInfo;
				if (site == null)
				{
					return;
				}
				if (Options.IsUploaded)
				{
					this.LoadUploadedSiteBuildings();
					return;
				}
				this.LoadSiteBuildings();
			}

			/// <summary>
			/// Reloads saved settings for the selected site, builds the building list with the same
			/// placeholder rules as the site list and preselects the saved building.
			/// </summary>
			internal void LoadSiteBuildings()
			{
				if (!(this.SelectedSite is SiteInfo))
				{
					return;
				}
				SiteInfo site = (SiteInfo)this.SelectedSite;
				ExportService service = Options.CreateReference();
				SavedSettings exportSettings = null;
				try
				{
					// A failed lookup leaves ExportSettings null and AccountRestrictions
					// unchanged.
					exportSettings = service.GetSavedSettings(site.Id, this.projectId, this.projectName, 0);
				}
				catch
				{
				}
				this.ExportSettings = exportSettings;
				if (this.ExportSettings != null)
				{
					this.AccountRestrictions = this.ExportSettings.GetAccountRestrictions();
				}
				BuildingInfo[] array;
				try
				{
					array = service.GetBuildings(site.Id).ToArray<BuildingInfo>();
				}
				catch
				{
					array = null;
				}
				List<BuildingInfo> list = new List<BuildingInfo>();
				if (array == null)
				{
					list.Add(new BuildingInfo
					{
						Name = StringTable.Get(2141027402)
					});
				}
				else
				{
					// Example: two buildings give a placeholder plus both; one gives only that
					// building, selected as list[0]; none gives a different placeholder; a failed
					// call gives the error placeholder.
					if (array.Length > 1)
					{
						list.Add(new BuildingInfo
						{
							Name = StringTable.Get(2141027520)
						});
					}
					else if (array.Length == 0)
					{
						list.Add(new BuildingInfo
						{
							Name = StringTable.Get(2141027560)
						});
					}
					list.AddRange(array);
				}
				object selected = list[0];
				// Only a non-zero saved building id can override the first entry.
				if (exportSettings != null && exportSettings.GetBuildingId() != 0)
				{
					foreach (BuildingInfo building in list)
					{
						if (building != null && building.GetId() == exportSettings.GetBuildingId())
						{
							selected = building;
							break;
						}
					}
				}
				this.SelectedBuilding = selected;
				this.Buildings = list;
				this.BuildingsEnabled = true;
			}

			/// <summary>
			/// For uploaded packages no saved settings are consulted. With several buildings, the
			/// one FindBuildings reports for projectId is preselected when exactly one is found.
			/// </summary>
			private void LoadUploadedSiteBuildings()
			{
				SiteInfo site = this.SelectedSite as SiteInfo;
				if (site == null)
				{
					return;
				}
				ExportService service = Options.CreateReference();
				List<BuildingInfo> list = null;
				try
				{
					list = service.GetBuildings(site.Id).ToList<BuildingInfo>();
				}
				catch
				{
				}
				List<BuildingInfo> list2 = new List<BuildingInfo>();
				// On failure only the error placeholder is offered and selected.
				if (list == null)
				{
					list2.Add(new BuildingInfo
					{
						Name = StringTable.Get(2141027402)
					});
					this.SelectedBuilding = list2[0];
					this.Buildings = list2;
					this.BuildingsEnabled = true;
					return;
				}
				switch (list.Count)
				{
				case 0:
					list2.Add(new BuildingInfo
					{
						Name = StringTable.Get(2141027560)
					});
					break;
				// A single building is listed alone and selected without calling FindBuildings.
				case 1:
					list2.AddRange(list);
					this.SelectedBuilding = list[0];
					this.Buildings = list2;
					this.BuildingsEnabled = true;
					return;
				default:
					list2.Add(new BuildingInfo
					{
						Name = StringTable.Get(2141027520)
					});
					list2.AddRange(list);
					break;
				}
				// For zero or several buildings the selection is cleared, then set to the sole
				// FindBuildings match if exactly one exists, else to the first entry. Example:
				// three buildings and one match select that match; two matches select the
				// placeholder.
				this.SelectedBuilding = null;
				List<BuildingInfo> list3 = service.FindBuildings(site.Id, this.projectId);
				if (((list3 != null) ? list3.Count : 0) == 1)
				{
					this.SelectedBuilding = list3.FirstOrDefault<BuildingInfo>();
				}
				this.SelectedBuilding = (this.SelectedBuilding ?? list2[0]);
				this.Buildings = list2;
				this.BuildingsEnabled = true;
			}

			/// <summary>
			/// Next is enabled for any ModelItem selection, including the leading entries from
			/// CreateModelItems, since they are ModelItemRecord objects too. Settings are then
			/// looked up by site, project and model id, with 0 standing in for a missing site or
			/// model.
			/// </summary>
			internal void LoadModelSettings(object state)
			{
				ExportService service = Options.CreateReference();
				this.NextEnabled = (this.SelectedModelItem is ModelItem);
				ModelInfo modelInfo = null;
				if (this.NextEnabled)
				{
					modelInfo = ((ModelItem)this.SelectedModelItem).GetModel();
				}
				SiteInfo site = this.SelectedSite as SiteInfo;
				SavedSettings exportSettings = null;
				try
				{
					exportSettings = service.GetSavedSettings((site != null) ? site.Id : 0, this.projectId, this.projectName, (modelInfo != null) ? modelInfo.GetId() : 0);
				}
				catch
				{
					// On failure a fixed restriction text is set, and ExportSettings is cleared
					// below.
					this.AccountRestrictions = StringTable.Get(2141027462);
				}
				this.ExportSettings = exportSettings;
				if (exportSettings != null)
				{
					this.AccountRestrictions = exportSettings.GetAccountRestrictions();
				}
			}

			internal void LoadBuildingModels(object state)
			{
				BuildingInfo building = this.SelectedBuilding as BuildingInfo;
				if (building == null)
				{
					return;
				}
				// A building with parent id 0, or an uploaded package, leaves the model list empty
				// and disabled, as OnBuildingSelectionChanged left it.
				if (building.GetParentId() == 0)
				{
					return;
				}
				if (Options.IsUploaded)
				{
					return;
				}
				ValueTuple<List<ModelItem>, ModelItem> item = this.CreateModelItems(building);
				List<ModelItem> list = item.Item1;
				ModelItem selected = item.Item2;
				this.SelectedModelItem = selected;
				this.BuildingModels = list;
				this.BuildingModelsEnabled = true;
				// Runs on the same worker thread right after the list is set, so the settings
				// follow the preselected model.
				this.LoadModelSettings(null);
			}

			/// <summary>
			/// On a failed lookup returns a single error entry. Otherwise it returns a leading
			/// entry when any models exist, an extra model-less entry when no model's file name
			/// equals projectName, and then one record per model. Example: two models, neither
			/// named projectName, give four entries.
			/// </summary>
			private ValueTuple<List<ModelItem>, ModelItem> CreateModelItems(BuildingInfo building)
			{
				ExportService service = Options.CreateReference();
				List<ModelInfo> list = null;
				try
				{
					list = service.GetModels(building.GetId()).Cast<ModelInfo>().ToList<ModelInfo>();
					// Marks Options dirty when the building details report changes. A failure here
					// is swallowed like the model lookup, but any models already read are kept.
					Options.SetIsDirty(service.GetBuildingDetails(building.GetId(), null).HasChanges());
				}
				catch
				{
				}
				List<ModelItem> items = new List<ModelItem>();
				if (list == null)
				{
					items.Add(new ExportViewModel.ModelItemRecord
					{
						FileName = StringTable.Get(2141027402)
					});
				}
				else
				{
					List<ExportViewModel.ModelItemRecord> records = new List<ExportViewModel.ModelItemRecord>();
					foreach (ModelInfo modelInfo in list)
					{
						ExportViewModel.ModelItemRecord record = new ExportViewModel.ModelItemRecord();
						record.model = modelInfo;
						record.FileName = ((modelInfo.GetFileInfo() != null) ? modelInfo.GetFileInfo().FileName : null);
						record.modelName = modelInfo.Name;
						record.isLinked = modelInfo.IsLinked();
						// Models without a file name get a fallback display text, which is what
						// the projectName comparison below sees.
						if (string.IsNullOrEmpty(record.FileName))
						{
							record.FileName = StringTable.Get(2140990157);
						}
						records.Add(record);
					}
					if (records.Count > 0)
					{
						items.Add(new ExportViewModel.ModelItemRecord
						{
							FileName = StringTable.Get(2141027495)
						});
					}
					if (records.All((ExportViewModel.ModelItemRecord r) => r.FileName != this.projectName))
					{
						items.Add(new ExportViewModel.ModelItemRecord
						{
							FileName = StringTable.Get(2140989428),
							modelName = null,
							isLinked = false,
							model = null
						});
					}
					items.AddRange(records);
				}
				// Preselects the first entry whose key matches the saved model id, else the first
				// entry; with no saved settings nothing matches.
				ModelItem selected = (items.FirstOrDefault(new Func<ModelItem, bool>(this.IsSavedModel)) ?? items[0]);
				return new ValueTuple<List<ModelItem>, ModelItem>(items, selected);
			}

			/// <summary>
			/// True only for items that have a file and whose key equals the saved model id as
			/// text; for example, a model id of 42 matches key '42'.
			/// </summary>
			private bool IsSavedModel(ModelItem modelItem)
			{
				return modelItem.HasFile() && modelItem.GetKey() == ((this.ExportSettings != null) ? this.ExportSettings.GetModelId().ToString() : null);
			}

			/// <summary>
			/// Model item keyed by a separately stored display key rather than by the ModelInfo id;
			/// both equality and HasFile depend on that key.
			/// </summary>
			public sealed class NamedModelItem : ModelItem, IEquatable<ModelItem>
			{
				private string displayKey;

				private ModelInfo modelInfo;

				public string FileName { get; set; }

				public string GetDisplayKey()
				{
					return this.displayKey;
				}

				public void SetDisplayKey(string value)
				{
					this.displayKey = value;
				}

				public ModelInfo GetModelInfo()
				{
					return this.modelInfo;
				}

				public void SetModelInfo(ModelInfo value)
				{
					this.modelInfo = value;
				}

				public string GetFileName()
				{
					return this.FileName;
				}

				public string GetKey()
				{
					return this.GetDisplayKey();
				}

				public ModelInfo GetModel()
				{
					return this.GetModelInfo();
				}

				/// <summary>
				/// Requires both a non-blank file name and a non-blank display key.
				/// </summary>
				public bool HasFile()
				{
					return !string.IsNullOrWhiteSpace(this.GetFileName()) && !string.IsNullOrWhiteSpace(this.GetDisplayKey());
				}

				public bool Equals(ModelItem other)
				{
					return other != null && other.GetKey() == this.GetDisplayKey();
				}
			}

			/// <summary>
			/// Model item built by CreateModelItems. Its key is the ModelInfo id as text, or null
			/// when it has no model, which also makes HasFile false.
			/// </summary>
			public sealed class ModelItemRecord : ModelItem, IEquatable<ModelItem>
			{
				public bool isLinked;

				public string modelName;

				public ModelInfo model;

				public string FileName { get; set; }

				public string GetFileName()
				{
					return this.FileName;
				}

				public string GetKey()
				{
					ModelInfo modelInfo = this.model;
					return (modelInfo != null) ? modelInfo.GetId().ToString() : null;
				}

				public ModelInfo GetModel()
				{
					return this.model;
				}

				public bool HasFile()
				{
					return this.model != null;
				}

				/// <summary>
				/// Compares the other item's key with this model's id as text. Without a model, the
				/// nullable's ToString yields an empty string rather than null, so two model-less
				/// records do not compare equal.
				/// </summary>
				public bool Equals(ModelItem other)
				{
					string text = ((other != null) ? other.GetKey() : null);
					ModelInfo modelInfo = this.model;
					return text == ((modelInfo != null) ? new int?(modelInfo.GetId()) : null).ToString();
				}
			}
		}
	}
}
