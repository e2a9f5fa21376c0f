/*
 * Drives a three-level choice of site, building and building model for an export, then writes the
 * chosen identifiers into the shared DrawingExport options. BeginLoad and the site and building
 * selection handlers clear the lists that depend on the choice and queue the model's loaders on
 * the thread pool. Each loader queries a MappingService created from Options, builds a list that
 * may start with a HeaderItem, and preselects the entry matching the stored export settings.
 * Changes to NextEnabled are posted back as change notices, which the view relays as StateChanged.
 * Proceed validates the choice with the service and the user, fills Options and raises Completed.
 */
using PluginCore;
using PluginCore.RPC;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using MappingService = ChangeSummary.UploadClient;
using ExportSettings = ChangeSummary.UploadClient.ExportSettings;
using ViewSite = ChangeSummary.UploadClient.ViewSite;
using ViewBuilding = ChangeSummary.UploadClient.ViewBuilding;
using ViewBuildingModel = ChangeSummary.UploadClient.ViewBuildingModel;
using ViewSiteApplicationTypeEnum = ChangeSummary.UploadClient.ViewSiteApplicationTypeEnum;
using BuildingModelSelection = ChangeSummary.UploadClient.BuildingModelSelection;
using DrawingExportSettings = ChangeSummary.UploadClient.DrawingExportSettings;

namespace App.Wizard
{
	public sealed partial class ExportWizardView : UserControl, IExportStep, IChangeNotifier
	{
		/// <summary>
		/// Holds the lists, selections, enable flags and messages the view binds to, and makes the
		/// service calls that fill them. Its loaders run off the UI thread and read Options, so
		/// Options must be set before BeginLoad.
		/// </summary>
		public sealed class ExportWizardModel : ViewModelBase, IChangeNotifier
		{
			private List<object> sites;

			private List<object> buildings;

			private List<object> buildingModels;

			private object selectedSite;

			private object selectedBuilding;

			private object selectedModelItem;

			private bool sitesEnabled;

			private bool buildingsEnabled;

			private bool buildingModelsEnabled;

			private bool nextEnabled;

			private string accountRestrictions;

			private string message;

			private ExportSettings exportSettings;

			/// <summary>
			/// Delegate chain invoked whenever NextEnabled changes. AddChangeHandler and
			/// RemoveChangeHandler manage it without a lock.
			/// </summary>
			private EventHandler changeHandlers;

			private DrawingExport options;

			/// <summary>
			/// Set by LoadSites from Options.ProjectName. The later loaders and Proceed send it to
			/// the service, so LoadSites must run first.
			/// </summary>
			public string ExportKey;

			/// <summary>
			/// Also compared with each building model's normalized file name to decide whether the
			/// new-model entry is offered.
			/// </summary>
			public string ExportName;

			/// <summary>
			/// Entry in the model list. BuildingModel is null for the extra entry that stands for a
			/// new model, which makes Proceed use model ID 0.
			/// </summary>
			public sealed class BuildingModelItem
			{
				private string fileName;

				public bool IsSurroundings;

				public string ModelName;

				internal ViewBuildingModel BuildingModel;

				public string FileName { get => this.fileName; set => this.fileName = value; }
			}

			/// <summary>
			/// Captures the synchronization context current at construction. When the view's
			/// constructor creates the model, that is the UI thread, so posts made from worker
			/// threads run there.
			/// </summary>
			private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

			public ExportWizardModel()
			{
				this.sites = new List<object>();
				this.buildings = new List<object>();
				this.buildingModels = new List<object>();
			}

			/// <summary>
			/// Compare-and-swap loop: the combined chain is stored only if the field still holds
			/// the chain it was built from, otherwise it retries, so concurrent adds are not lost.
			/// </summary>
			public void AddChangeHandler(EventHandler handler)
			{
				EventHandler previous;
				EventHandler current;
				do
				{
					previous = this.changeHandlers;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
					current = Interlocked.CompareExchange(ref this.changeHandlers, combined, previous);
				}
				while ((object)current != previous);
			}

			/// <summary>
			/// Same retry loop as AddChangeHandler, removing instead of combining.
			/// </summary>
			public void RemoveChangeHandler(EventHandler handler)
			{
				EventHandler previous;
				EventHandler current;
				do
				{
					previous = this.changeHandlers;
					EventHandler removed = (EventHandler)Delegate.Remove(previous, handler);
					current = Interlocked.CompareExchange(ref this.changeHandlers, removed, previous);
				}
				while ((object)current != previous);
			}

			public DrawingExport Options { get => this.options; set => this.options = value; }

			/// <summary>
			/// Like the other properties here, it raises PropertyChanged only when the reference
			/// changes. Callers therefore assign a new list rather than editing the current one.
			/// </summary>
			public List<object> Sites
			{
				get
				{
					return this.sites;
				}
				set
				{
					if (this.sites != value)
					{
						this.sites = value;
						this.OnPropertyChanged("Sites");
					}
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
					if (this.accountRestrictions != value)
					{
						this.accountRestrictions = value;
						this.OnPropertyChanged("AccountRestrictions");
					}
				}
			}

			public List<object> Buildings
			{
				get
				{
					return this.buildings;
				}
				set
				{
					if (this.buildings != value)
					{
						this.buildings = value;
						this.OnPropertyChanged("Buildings");
					}
				}
			}

			public List<object> BuildingModels
			{
				get
				{
					return this.buildingModels;
				}
				set
				{
					if (this.buildingModels != value)
					{
						this.buildingModels = value;
						this.OnPropertyChanged("BuildingModels");
					}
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
					if (this.sitesEnabled != value)
					{
						this.sitesEnabled = value;
						this.OnPropertyChanged("SitesEnabled");
					}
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
					if (this.buildingsEnabled != value)
					{
						this.buildingsEnabled = value;
						this.OnPropertyChanged("BuildingsEnabled");
					}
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
					if (this.buildingModelsEnabled != value)
					{
						this.buildingModelsEnabled = value;
						this.OnPropertyChanged("BuildingModelsEnabled");
					}
				}
			}

			internal ExportSettings ExportSettings
			{
				get
				{
					return this.exportSettings;
				}
				set
				{
					if (this.exportSettings != value)
					{
						this.exportSettings = value;
						this.OnPropertyChanged("ExportSettings");
					}
				}
			}

			/// <summary>
			/// Besides its own name, it raises OkEnabled and notifies the change handlers with a
			/// null sender and null arguments.
			/// </summary>
			public bool NextEnabled
			{
				get
				{
					return this.nextEnabled;
				}
				set
				{
					if (this.nextEnabled != value)
					{
						this.nextEnabled = value;
						this.OnPropertyChanged("NextEnabled");
						this.OnPropertyChanged("OkEnabled");
						// The handlers are posted rather than called, so they run on the captured
						// context even when a thread-pool loader sets this property.
						this.asyncOperation.Post(delegate
						{
							EventHandler eventHandler = this.changeHandlers;
							eventHandler?.Invoke(null, null);
						}, null);
					}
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
					if (this.selectedSite != value)
					{
						this.selectedSite = value;
						this.OnPropertyChanged("SelectedSite");
					}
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
					if (this.selectedBuilding != value)
					{
						this.selectedBuilding = value;
						this.OnPropertyChanged("SelectedBuilding");
					}
				}
			}

			/// <summary>
			/// Also raises ModelDetailText so bindings on that derived text refresh.
			/// </summary>
			public object SelectedModelItem
			{
				get
				{
					return this.selectedModelItem;
				}
				set
				{
					if (this.selectedModelItem != value)
					{
						this.selectedModelItem = value;
						this.OnPropertyChanged("SelectedModelItem");
						this.OnPropertyChanged("ModelDetailText");
					}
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
					if (this.message != value)
					{
						this.message = value;
						this.OnPropertyChanged("Message");
					}
				}
			}

			/// <summary>
			/// Runs on the thread pool from BeginLoad. It reads stored settings for site 0 and
			/// model 0, builds the site list, preselects the stored site and prefixes site names
			/// with their application types. Exceptions outside the inner catches go to
			/// ErrorReporter.
			/// </summary>
			internal void LoadSites(object state)
			{
				ExportSettings exportSettings = null;
				this.ExportKey = Options.ProjectName;
				this.ExportName = BasePointHelper.GetModelFileName(Options.Model);
				MappingService mappingService = Options.CreateIdentity();
				try
				{
					try
					{
						// If this fails, settings stay null: no site is preselected and
						// AccountRestrictions keeps its old text.
						exportSettings = mappingService.GetExportSettings(0, this.ExportKey, this.ExportName, 0);
					}
					catch (Exception)
					{
					}
					ExportSettings = exportSettings;
					List<object> siteItems = new List<object>();
					ViewSite[] viewSites;
					try
					{
						viewSites = mappingService.GetSites().ToArray();
						// A header is added for several sites or for none, but not for exactly
						// one, so a lone site becomes the default selection.
						if (viewSites.Length > 1)
						{
							siteItems.Add(new HeaderItem<string>(""));
						}
						else if (viewSites.Length == 0)
						{
							siteItems.Add(new HeaderItem<string>(""));
						}
						siteItems.AddRange(viewSites);
					}
					catch (Exception)
					{
						// After a failed query the header is the only entry, so siteItems[0] below
						// always exists.
						siteItems.Add(new HeaderItem<string>(""));
					}
					object selectedSite = siteItems[0];
					// A stored site ID of 0 means none was stored, and the default is kept.
					if (exportSettings != null && exportSettings.SelectedSiteID != 0)
					{
						foreach (object siteItem in siteItems)
						{
							if (siteItem is ViewSite)
							{
								ViewSite viewSite = siteItem as ViewSite;
								if (viewSite.ID == exportSettings.SelectedSiteID)
								{
									selectedSite = viewSite;
									break;
								}
							}
						}
					}
					// Joins each site's distinct application types with slashes, shortening some
					// long type names, and puts the result before the name. For example,
					// LightningProtection and MultipoleGroundingSystem give "LightPro/MPGS: "
					// followed by the name. This changes the ViewSite objects themselves.
					foreach (object siteItem in siteItems)
					{
						if (!(siteItem is ViewSite site))
						{
							continue;
						}
						StringBuilder stringBuilder = new StringBuilder();
						ViewSiteApplicationTypeEnum[] applications = site.Applications.Distinct().ToArray();
						foreach (ViewSiteApplicationTypeEnum viewSiteApplicationTypeEnum in applications)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append("/");
							}
							string applicationName = viewSiteApplicationTypeEnum.ToString().Replace("MultipoleGroundingSystem", "MPGS").Replace("LightingProtection", "LightPro")
								.Replace("LightningProtection", "LightPro");
							stringBuilder.Append(applicationName);
						}
						if (stringBuilder.Length > 0)
						{
							site.Name = stringBuilder.ToString() + ": " + site.Name;
						}
					}
					SelectedSite = selectedSite;
					Sites = siteItems;
					if (exportSettings != null)
					{
						AccountRestrictions = exportSettings.ModelConflictMessage;
					}
				}
				catch (Exception ex)
				{
					ErrorReporter.Report(ex, mappingService);
				}
				// Reached after success and after a reported failure alike, so the site list is
				// re-enabled either way.
				SitesEnabled = true;
			}

			/// <summary>
			/// Queued by OnSiteSelectionChanged. It returns at once when the selected site is the
			/// header. It re-reads stored settings for the chosen site, then builds and preselects
			/// the building list by the same rules LoadSites uses for sites, matching on
			/// BuildingID.
			/// </summary>
			internal void LoadBuildingsAsync(object state)
			{
				if (!(this.SelectedSite is ViewSite))
				{
					return;
				}
				ViewSite viewSite = (ViewSite)this.SelectedSite;
				MappingService mappingService = Options.CreateIdentity();
				ExportSettings exportSettings = null;
				try
				{
					exportSettings = mappingService.GetExportSettings(viewSite.ID, this.ExportKey, this.ExportName, 0);
				}
				catch
				{
				}
				// Assigned even after a failed call, so a failure clears the settings to null.
				ExportSettings = exportSettings;
				if (ExportSettings != null)
				{
					AccountRestrictions = ExportSettings.ModelConflictMessage;
				}
				ViewBuilding[] viewBuildings;
				try
				{
					viewBuildings = mappingService.GetBuildings(viewSite.ID).ToArray();
				}
				catch
				{
					viewBuildings = null;
				}
				List<object> buildingItems = new List<object>();
				// A failed query leaves just the header, so buildingItems[0] below exists.
				if (viewBuildings == null)
				{
					buildingItems.Add(new HeaderItem<string>(""));
				}
				else
				{
					if (viewBuildings.Length > 1)
					{
						buildingItems.Add(new HeaderItem<string>(""));
					}
					else if (viewBuildings.Length == 0)
					{
						buildingItems.Add(new HeaderItem<string>(""));
					}
					buildingItems.AddRange(viewBuildings);
				}
				object selectedBuilding = buildingItems[0];
				if (exportSettings != null && exportSettings.SelectedBuildingID != 0)
				{
					foreach (object buildingItem in buildingItems)
					{
						if (buildingItem is ViewBuilding)
						{
							ViewBuilding viewBuilding = buildingItem as ViewBuilding;
							if (viewBuilding.BuildingID == exportSettings.SelectedBuildingID)
							{
								selectedBuilding = viewBuilding;
								break;
							}
						}
					}
				}
				SelectedBuilding = selectedBuilding;
				Buildings = buildingItems;
				BuildingsEnabled = true;
			}

			/// <summary>
			/// Next is enabled for any model item, including the new-model entry, and disabled for
			/// the header. Stored settings are then re-read for the current site and model, with 0
			/// standing for a missing site or for the new-model entry.
			/// </summary>
			internal void RefreshExportSettings(object state)
			{
				MappingService mappingService = Options.CreateIdentity();
				this.NextEnabled = (this.SelectedModelItem is BuildingModelItem);
				ViewBuildingModel viewBuildingModel = (this.NextEnabled ? ((BuildingModelItem)this.SelectedModelItem).BuildingModel : null);
				ViewSite viewSite = SelectedSite as ViewSite;
				ExportSettings exportSettings = null;
				try
				{
					exportSettings = mappingService.GetExportSettings(viewSite?.ID ?? 0, this.ExportKey, this.ExportName, viewBuildingModel?.ID ?? 0);
				}
				catch
				{
					// On failure the restriction text is cleared, and settings become null on the
					// next line.
					AccountRestrictions = "";
				}
				ExportSettings = exportSettings;
				if (exportSettings != null)
				{
					AccountRestrictions = exportSettings.ModelConflictMessage;
				}
			}

			/// <summary>
			/// Appends "_IFC_" and the model name unless the model name is "&lt;root&gt;" or empty.
			/// With stripSuffix, any existing "_IFC_" part is cut off first. Example: file
			/// "Plant_IFC_Old" with model "North" gives "Plant_IFC_North" with stripSuffix, and
			/// "Plant_IFC_Old_IFC_North" without. FileName must not be null;
			/// LoadBuildingModelsAsync replaces null with "" first.
			/// </summary>
			internal static void NormalizeFileName(BuildingModelItem item, bool stripSuffix)
			{
				string ifcMarker = "_IFC_";
				if (item.FileName.Contains(ifcMarker) & stripSuffix)
				{
					item.FileName = item.FileName.Substring(0, item.FileName.IndexOf(ifcMarker));
				}
				if (item.ModelName != "<root>" && item.ModelName != string.Empty)
				{
					item.FileName = item.FileName + ifcMarker + item.ModelName;
				}
			}

			/// <summary>
			/// Queued by OnBuildingSelectionChanged. It returns when the selected building is the
			/// header. It loads the building's models and level restriction, builds the model list,
			/// picks a selection, then calls RefreshExportSettings so Next and the settings match
			/// that selection.
			/// </summary>
			internal void LoadBuildingModelsAsync(object state)
			{
				List<ViewBuildingModel> viewBuildingModels = null;
				if (!(this.SelectedBuilding is ViewBuilding))
				{
					return;
				}
				ViewBuilding viewBuilding = (ViewBuilding)this.SelectedBuilding;
				MappingService mappingService = Options.CreateIdentity();
				try
				{
					viewBuildingModels = mappingService.GetBuildingModels(viewBuilding.BuildingID);
				}
				catch
				{
					viewBuildingModels = null;
				}
				try
				{
					// Passes the building's LevelsAllowed restriction to Options. A failure leaves
					// Options unchanged.
					Options.SetIncludeDimensions(mappingService.GetSiteRestrictions(viewBuilding.BuildingID, null).LevelsAllowed);
				}
				catch
				{
				}
				List<object> modelItems = new List<object>();
				object selectedItem = null;
				if (viewBuildingModels == null)
				{
					modelItems.Add(new HeaderItem<string>(""));
				}
				else
				{
					List<BuildingModelItem> buildingModelItems = new List<BuildingModelItem>();
					foreach (ViewBuildingModel modelRecord in viewBuildingModels)
					{
						BuildingModelItem modelItem = new BuildingModelItem
						{
							BuildingModel = modelRecord,
							FileName = ((modelRecord.MainUpload != null) ? modelRecord.MainUpload.FileName : null),
							ModelName = modelRecord.Name,
							IsSurroundings = modelRecord.Surroundings
						};
						// A model with no uploaded file gets an empty file name. The first such
						// model becomes the default selection.
						if (string.IsNullOrEmpty(modelItem.FileName))
						{
							modelItem.FileName = "";
							if (selectedItem == null)
							{
								selectedItem = modelItem;
							}
						}
						NormalizeFileName(modelItem, stripSuffix: false);
						buildingModelItems.Add(modelItem);
					}
					// The header is added only when the service returned at least one model.
					if (buildingModelItems.Count > 0)
					{
						modelItems.Add(new HeaderItem<string>(""));
					}
					// Adds the new-model entry, right after the header, only when no listed
					// model's normalized file name equals ExportName. With an empty result it is
					// the only entry.
					if (buildingModelItems.All((BuildingModelItem existing) => existing.FileName != this.ExportName))
					{
						modelItems.Add(new BuildingModelItem
						{
							FileName = "",
							ModelName = null,
							IsSurroundings = false,
							BuildingModel = null
						});
					}
					modelItems.AddRange(buildingModelItems);
				}
				// With no model lacking a file, the default is the first entry: the header when
				// models exist, otherwise the new-model entry or the failure header.
				if (selectedItem == null)
				{
					selectedItem = modelItems[0];
				}
				// A stored model ID overrides the default, and only items with a BuildingModel can
				// match. ExportSettings is the value left by LoadBuildingsAsync or by a later
				// refresh.
				if (ExportSettings != null && ExportSettings.SelectedModelID != 0)
				{
					foreach (object candidate in modelItems)
					{
						ViewBuildingModel buildingModel = (candidate as BuildingModelItem)?.BuildingModel;
						if (buildingModel != null && buildingModel.ID == ExportSettings.SelectedModelID)
						{
							selectedItem = candidate;
							break;
						}
					}
				}
				// Assigned before BuildingModels and before RefreshExportSettings, which reads
				// this selection.
				SelectedModelItem = selectedItem;
				BuildingModels = modelItems;
				BuildingModelsEnabled = true;
				RefreshExportSettings(null);
			}
		}

		public sealed class MessageEventArgs : EventArgs
		{
			private string message;

			public string Message { get => this.message; set => this.message = value; }
		}

		/// <summary>
		/// Returned by IsSkipped.
		/// </summary>
		private readonly bool isInitialized;

		/// <summary>
		/// Raised by OnMessageRaised with this view as sender.
		/// </summary>
		public EventHandler<MessageEventArgs> MessageRaised;

		/// <summary>
		/// Creates the model only at run time. In the designer DataContext stays unset, and
		/// GetViewModel returns null.
		/// </summary>
		public ExportWizardView()
		{
			InitializeComponent();
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				ExportWizardModel model = new ExportWizardModel();
				base.DataContext = model;
				GetViewModel().AddChangeHandler(OnModelChanged);
			}
		}

		public event ChangedHandler Completed;

		public event EventHandler StateChanged;

		/// <summary>
		/// Forwards to the view model, where the loaders read it. The setter ignores the value when
		/// no model exists.
		/// </summary>
		public DrawingExport Options
		{
			get
			{
				return GetViewModel().Options;
			}
			set
			{
				if (GetViewModel() != null)
				{
					GetViewModel().Options = value;
				}
			}
		}

		public void OnActivated()
		{
		}

		public string Title => "IFC";

		public ExportWizardModel GetViewModel()
		{
			return (ExportWizardModel)base.DataContext;
		}

		public void SetViewModel(ExportWizardModel model)
		{
			base.DataContext = model;
		}

		public bool NextEnabled => GetViewModel().NextEnabled;

		public bool IsSkipped()
		{
			return this.isInitialized;
		}

		public void OnDeactivated()
		{
		}

		/// <summary>
		/// Does nothing unless Completed has a handler. The selections are cast directly, so a real
		/// site, building and model item must be chosen, as NextEnabled indicates. It stops with a
		/// message when the model's upload is tied to another export key, when the service cannot
		/// validate the choice, when the user answers No, or when site settings fail to load.
		/// </summary>
		public void Proceed()
		{
			if (this.Completed != null)
			{
				int iD = ((ViewSite)GetViewModel().SelectedSite).ID;
				string proxyUrl = ((ViewSite)GetViewModel().SelectedSite).ProxyUrl;
				int adminSiteRightsID = ((ViewSite)GetViewModel().SelectedSite).AdminSiteRightsID;
				int buildingID = ((ViewBuilding)GetViewModel().SelectedBuilding).BuildingID;
				int baseID = ((ViewBuilding)GetViewModel().SelectedBuilding).BaseID;
				ExportWizardModel.BuildingModelItem modelItem = (ExportWizardModel.BuildingModelItem)GetViewModel().SelectedModelItem;
				// The new-model entry has no BuildingModel and gives ID 0.
				int selectedModelID = ((modelItem.BuildingModel != null) ? modelItem.BuildingModel.ID : 0);
				string mainUploadExternalId = modelItem.BuildingModel?.MainUpload?.ExternalID;
				// A model whose main upload carries a different external ID than ExportKey is
				// refused outright. A model with no upload passes.
				if (mainUploadExternalId != null && mainUploadExternalId != GetViewModel().ExportKey)
				{
					MessageBox.Show("You are exporting to a model that is linked to a different F360 file. Continuing will disassociate the previously used Revit file and model, which could cause syncing problems. To prevent this issue, please open the original file and model to upload your changes, or copy the model to associate new Revit files and models to the Exported IFC model.");
					return;
				}
				MappingService mappingService = Options.CreateIdentity();
				BuildingModelSelection buildingModelSelection = mappingService.GetBuildingModelSelection(iD, buildingID, selectedModelID, GetViewModel().ExportKey, GetViewModel().ExportName);
				if (buildingModelSelection == null)
				{
					Dialogs.GetInstance().Log("Unable to validate input.", null, false, false);
					MessageBox.Show("Unable to validate input.");
					return;
				}
				string buildingModelExternalId = buildingModelSelection.BuildingModelExternalId;
				// A blank external ID counts as none, so a new GUID is generated below.
				if (buildingModelExternalId != null && buildingModelExternalId.Trim() == string.Empty)
				{
					buildingModelExternalId = null;
				}
				string exportExternalId = buildingModelExternalId ?? Guid.NewGuid().ToString();
				// A geometry selection saved on the model's main upload is loaded into Options
				// before the user is asked to confirm.
				DrawingExportSettings drawingExportSettings = mappingService.GetDrawingExportSettings(buildingID, selectedModelID);
				if (drawingExportSettings.BuildingModel?.MainUpload?.GeometrySelection != null)
				{
					Options.LoadFromXml(drawingExportSettings.BuildingModel.MainUpload.GeometrySelection);
				}
				// The service decides whether a Yes/No confirmation is needed. No aborts before
				// Options is changed any further.
				if (buildingModelSelection.ShowMsgBox)
				{
					MessageBoxResult messageBoxResult = MessageBox.Show(buildingModelSelection.DisplayMessage, buildingModelSelection.Title, MessageBoxButton.YesNo);
					if (messageBoxResult == MessageBoxResult.No)
					{
						return;
					}
				}
				// The selection identifiers go into the Options fields named here: for example,
				// the site ID into PageCount and the model ID (0 for a new model) into
				// PartCounter. Author receives the service's external ID, or null when it was
				// blank. The generated fallback is used only for Content.
				Options.PageCount = iD;
				Options.Description = proxyUrl;
				Options.ViewCount = adminSiteRightsID;
				Options.DrawingCounter = buildingID;
				Options.ViewCounter = baseID;
				Options.PartCounter = selectedModelID;
				Options.Author = buildingModelExternalId;
				Options.Revision = mainUploadExternalId;
				Options.ExportFolder = modelItem.ModelName;
				// Site CAD settings are fetched only when ProjectTitle is set. Any failure shows a
				// message and returns before Completed.
				if (!string.IsNullOrWhiteSpace(Options.ProjectTitle))
				{
					try
					{
						BoxClient boxClient = new BoxClient(Options.DrawingName, 0, Options.ProjectTitle);
						Options.CadSettings = boxClient.GetSettingsFromSiteRightID(adminSiteRightsID, selectedModelID);
					}
					catch (Exception ex)
					{
						if (ex is BoxClient.ValidationException2)
						{
							MessageBox.Show(ex.Message);
						}
						if (ex is BoxClient.OperationCanceled)
						{
							MessageBox.Show("Unable to connect to this site.");
						}
						else
						{
							MessageBox.Show("Unable to validate input.");
						}
						return;
					}
				}
				// Set last, so Completed sees it only after every check has passed.
				Options.Content = exportExternalId;
				this.Completed();
			}
		}

		/// <summary>
		/// Clears and disables the site list on the caller's thread, then loads sites on the thread
		/// pool. Options must already be set.
		/// </summary>
		public void BeginLoad()
		{
			GetViewModel().Sites = new List<object>();
			GetViewModel().SitesEnabled = false;
			ThreadPool.QueueUserWorkItem(GetViewModel().LoadSites, Dispatcher);
		}

		protected void OnMessageRaised(object sender, MessageEventArgs e)
		{
			EventHandler<MessageEventArgs> eventHandler = this.MessageRaised;
			eventHandler?.Invoke(this, e);
		}

		/// <summary>
		/// Relays the model's change notice, sent whenever NextEnabled changes, as StateChanged.
		/// </summary>
		private void OnModelChanged(object sender, EventArgs e)
		{
			if (this.StateChanged != null)
			{
				this.StateChanged(sender, e);
			}
		}

		/// <summary>
		/// A new site invalidates everything below it. The building and model lists are cleared and
		/// disabled, and Next is turned off, before buildings load. The loader reads SelectedSite
		/// when it runs, not when it is queued.
		/// </summary>
		private void OnSiteSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			GetViewModel().Buildings = new List<object>();
			GetViewModel().BuildingsEnabled = false;
			GetViewModel().BuildingModels = new List<object>();
			GetViewModel().BuildingModelsEnabled = false;
			GetViewModel().NextEnabled = false;
			ThreadPool.QueueUserWorkItem(GetViewModel().LoadBuildingsAsync);
		}

		/// <summary>
		/// Also resets Options.KeepOrigin to false on every building change.
		/// </summary>
		private void OnBuildingSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			GetViewModel().BuildingModels = new List<object>();
			GetViewModel().BuildingModelsEnabled = false;
			Options.KeepOrigin = false;
			GetViewModel().NextEnabled = false;
			ThreadPool.QueueUserWorkItem(GetViewModel().LoadBuildingModelsAsync);
		}

		/// <summary>
		/// Refreshes only when an item became selected. Events that only remove items are ignored.
		/// </summary>
		private void OnModelSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
			{
				ThreadPool.QueueUserWorkItem(GetViewModel().RefreshExportSettings);
			}
		}

		/// <summary>
		/// Opens the help page with the system's default handler for the address.
		/// </summary>
		private void OnHelpLinkClick(object sender, RoutedEventArgs e)
		{
			Process.Start("https://community.trimble.com/spaces/71/tekla-structures-plugin-archive/pages/1072");
		}
	}
}
