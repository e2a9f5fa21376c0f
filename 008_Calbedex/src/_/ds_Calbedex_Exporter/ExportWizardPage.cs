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
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace ChangeSummary
{
	public sealed partial class ExportWizardPage : UserControl, IDrawingView, IViewModel
	{
		private readonly bool isInDesignMode;

		public Action ConfigChanged;

		public EventHandler<ExportWizardPage.MessageEventArgs> MessageRaised;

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

		public event SavedHandler Saved;

		public event EventHandler PageChanged;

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

		void IDrawingView.OnExport() => this.ResetState();
		bool IDrawingView.ShouldSkip() => this.IsInDesignMode();
		void IDrawingView.OnNavigatedBack() => this.LoadSites();
		void IDrawingView.OnCancel() => this.SaveSelection();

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

		public void SaveSelection()
		{
			if (this.Saved != null)
			{
				int siteId = ((UploadClient.ViewSite)this.GetViewModel().SelectedSite).ID;
				string siteCode = ((UploadClient.ViewSite)this.GetViewModel().SelectedSite).ProxyUrl;
				int accountId = ((UploadClient.ViewSite)this.GetViewModel().SelectedSite).AdminSiteRightsID;
				int buildingId = ((UploadClient.ViewBuilding)this.GetViewModel().SelectedBuilding).BuildingID;
				int parentId = ((UploadClient.ViewBuilding)this.GetViewModel().SelectedBuilding).BaseID;
				ModelItem modelItem = (ModelItem)this.GetViewModel().SelectedModelItem;
				UploadClient.ViewBuildingModel modelInfo = modelItem.GetModel();
				int modelId = ((modelInfo != null) ? modelInfo.ID : 0);
				UploadClient.ViewBuildingModel linkedModel = modelItem.GetModel();
				string modelPath = ((linkedModel != null) ? linkedModel.MainUpload : null)?.ExternalID;
				if (modelPath != null && modelPath != this.GetViewModel().projectId)
				{
					MessageBox.Show(StringTable.Get(2141027711));
				}
				else
				{
					UploadClient service = this.GetViewModel().Options.CreateReference();
					UploadClient.BuildingModelSelection settings;
					if (this.GetViewModel().Options.IsUploaded)
					{
						settings = new UploadClient.BuildingModelSelection();
						settings.BuildingModelExternalId = string.Empty;
						settings.ShowMsgBox = false;
						settings.DisplayMessage = string.Empty;
						settings.Title = string.Empty;
					}
					else
					{
						settings = service.GetBuildingModelSelection(siteId, buildingId, new int?(modelId), this.GetViewModel().projectId, this.GetViewModel().projectName);
					}
					if (settings == null)
					{
						Logger.LogEntry entry = Logger.LogError(StringTable.Get(2141027809), null);
						Logger.ShowError(entry, null);
					}
					else
					{
						string guid = settings.BuildingModelExternalId;
						if (guid != null && guid.Trim() == string.Empty)
						{
							guid = null;
						}
						string content = guid ?? Guid.NewGuid().ToString();
						UploadClient.DrawingExportSettings changeSet = service.GetDrawingExportSettings(buildingId, new int?(modelId));
						if (changeSet.BuildingModel?.MainUpload?.GeometrySelection != null)
						{
							Options.LoadFromXml(changeSet.BuildingModel.MainUpload.GeometrySelection);
						}
						if (settings.ShowMsgBox && MessageBox.Show(settings.DisplayMessage, settings.Title, MessageBoxButton.YesNo) == MessageBoxResult.No)
						{
							return;
						}
						Options.PageCount = siteId;
						Options.LastError = siteCode;
						Options.Revision = accountId;
						Options.NextSheetNumber = buildingId;
						Options.NextViewNumber = parentId;
						Options.NextPageNumber = modelId;
						Options.ProjectDescription = guid;
						Options.ProjectAuthor = modelPath;
						Options.Title = modelItem.GetFileName();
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
						if (!string.IsNullOrWhiteSpace(Options.ProjectName))
						{
							try
							{
								Calbedex.Plugins.Core.Client.Build.PririLorService client = new Calbedex.Plugins.Core.Client.Build.PririLorService(Options.ProjectNumber, (Calbedex.Shared.RPC.RPC_ID)0L, Options.ProjectName, Calbedex.Plugins.Core.Client.Shared.Models.CadProgram.Tekla);
								Options.UploadSettings = (Calbedex.Plugins.Core.Client.Build.Models.PririLor.PririLorSettings)client.GetBoxSettings(accountId, new int?(modelId));
							}
							catch (Exception ex)
							{
								if (ex is Calbedex.Plugins.Core.Client.Shared.Exceptions.InvalidUserInputException)
								{
									MessageBox.Show(ex.Message);
								}
								else if (ex is Calbedex.Plugins.Core.Client.Shared.Exceptions.MultifactorAuthenticationRequiredException)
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
						Options.Content = content;
						this.Saved();
					}
				}
			}
		}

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

		private void OnViewModelChanged(object sender, EventArgs e)
		{
			EventHandler eventHandler = this.PageChanged;
			if (eventHandler != null)
			{
				eventHandler(sender, e);
			}
		}

		private void OnSiteSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.GetViewModel().Buildings = new List<UploadClient.ViewBuilding>();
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
			Options.IsGuidLocked = false;
			this.GetViewModel().NextEnabled = false;
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().LoadBuildingModels));
		}

		private void OnModelSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().LoadModelSettings));
			}
		}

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
			Process.Start(StringTable.Get(2141020744));
		}

		public sealed class MessageEventArgs : EventArgs
		{
			public string Message { get; set; }
		}

		public sealed class ExportViewModel : ViewModelBase, IViewModel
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

			private UploadClient.ExportSettings exportSettings;

			private EventHandler changed;

			public string projectId;

			public string projectName;

			private List<object> sites = new List<object>();

			private List<UploadClient.ViewBuilding> buildings = new List<UploadClient.ViewBuilding>();

			private List<ModelItem> buildingModels = new List<ModelItem>();

			private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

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

			internal List<UploadClient.ViewBuilding> Buildings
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

			internal UploadClient.ExportSettings ExportSettings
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

			internal void LoadExportData(object state)
			{
				UploadClient.ExportSettings settings = null;
				this.projectId = Options.ModelPath;
				this.projectName = BasePointHelper.GetModelFileName(Options.Model);
				UploadClient service = Options.CreateReference();
				try
				{
					try
					{
						settings = service.GetExportSettings(0, projectId, projectName, 0);
					}
					catch (Exception)
					{
					}
					this.ExportSettings = settings;
					List<object> list = new List<object>();
					try
					{
						List<UploadClient.ViewSite> siteList = service.GetSites();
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
					object selected = list[0];
					if (settings != null && settings.SelectedSiteID != 0)
					{
						foreach (object item in list)
						{
							UploadClient.ViewSite site = item as UploadClient.ViewSite;
							if (site != null && site.ID == settings.SelectedSiteID)
							{
								selected = site;
								break;
							}
						}
					}
					foreach (object item in list)
					{
						UploadClient.ViewSite site = item as UploadClient.ViewSite;
						if (site != null)
						{
							StringBuilder msg = new StringBuilder();
							foreach (string text in site.Applications.Select(role => role.ToString()).Distinct<string>())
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
						this.AccountRestrictions = settings.ModelConflictMessage;
					}
				}
				catch (Exception ex)
				{
					ErrorHandler.Handle(ex, service);
				}
				this.SitesEnabled = true;
			}

			internal void RefreshBuildingsSelection(object state)
			{
				UploadClient.ViewSite site = this.SelectedSite as UploadClient.ViewSite;
				if (site != null)
				{
					Options.IsUploaded = false;
				}
				if (Options.IsUploaded)
				{
					this.LoadUploadedSiteBuildings();
					return;
				}
				this.LoadSiteBuildings();
			}

			internal void LoadSiteBuildings()
			{
				if (!(this.SelectedSite is UploadClient.ViewSite))
				{
					return;
				}
				UploadClient.ViewSite site = (UploadClient.ViewSite)this.SelectedSite;
				UploadClient service = Options.CreateReference();
				UploadClient.ExportSettings exportSettings = null;
				try
				{
					exportSettings = service.GetExportSettings(site.ID, this.projectId, this.projectName, 0);
				}
				catch
				{
				}
				this.ExportSettings = exportSettings;
				if (this.ExportSettings != null)
				{
					this.AccountRestrictions = this.ExportSettings.ModelConflictMessage;
				}
				UploadClient.ViewBuilding[] array;
				try
				{
					array = service.GetBuildings(site.ID).ToArray<UploadClient.ViewBuilding>();
				}
				catch
				{
					array = null;
				}
				List<UploadClient.ViewBuilding> list = new List<UploadClient.ViewBuilding>();
				if (array == null)
				{
					list.Add(new UploadClient.ViewBuilding
					{
						Name = StringTable.Get(2141027402)
					});
				}
				else
				{
					if (array.Length > 1)
					{
						list.Add(new UploadClient.ViewBuilding
						{
							Name = StringTable.Get(2141027520)
						});
					}
					else if (array.Length == 0)
					{
						list.Add(new UploadClient.ViewBuilding
						{
							Name = StringTable.Get(2141027560)
						});
					}
					list.AddRange(array);
				}
				object selected = list[0];
				if (exportSettings != null && exportSettings.SelectedBuildingID != 0)
				{
					foreach (UploadClient.ViewBuilding building in list)
					{
						if (building != null && building.BuildingID == exportSettings.SelectedBuildingID)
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

			private void LoadUploadedSiteBuildings()
			{
				UploadClient.ViewSite site = this.SelectedSite as UploadClient.ViewSite;
				if (site == null)
				{
					return;
				}
				UploadClient service = Options.CreateReference();
				List<UploadClient.ViewBuilding> list = null;
				try
				{
					list = service.GetBuildings(site.ID).ToList<UploadClient.ViewBuilding>();
				}
				catch
				{
				}
				List<UploadClient.ViewBuilding> list2 = new List<UploadClient.ViewBuilding>();
				if (list == null)
				{
					list2.Add(new UploadClient.ViewBuilding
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
					list2.Add(new UploadClient.ViewBuilding
					{
						Name = StringTable.Get(2141027560)
					});
					break;
				case 1:
					list2.AddRange(list);
					this.SelectedBuilding = list[0];
					this.Buildings = list2;
					this.BuildingsEnabled = true;
					return;
				default:
					list2.Add(new UploadClient.ViewBuilding
					{
						Name = StringTable.Get(2141027520)
					});
					list2.AddRange(list);
					break;
				}
				this.SelectedBuilding = null;
				List<UploadClient.ViewBuilding> list3 = service.FindBuildings(site.ID, this.projectId);
				if (((list3 != null) ? list3.Count : 0) == 1)
				{
					this.SelectedBuilding = list3.FirstOrDefault<UploadClient.ViewBuilding>();
				}
				this.SelectedBuilding = (this.SelectedBuilding ?? list2[0]);
				this.Buildings = list2;
				this.BuildingsEnabled = true;
			}

			internal void LoadModelSettings(object state)
			{
				UploadClient service = Options.CreateReference();
				this.NextEnabled = (this.SelectedModelItem is ModelItem);
				UploadClient.ViewBuildingModel modelInfo = null;
				if (this.NextEnabled)
				{
					modelInfo = ((ModelItem)this.SelectedModelItem).GetModel();
				}
				UploadClient.ViewSite site = this.SelectedSite as UploadClient.ViewSite;
				UploadClient.ExportSettings exportSettings = null;
				try
				{
					exportSettings = service.GetExportSettings((site != null) ? site.ID : 0, this.projectId, this.projectName, (modelInfo != null) ? modelInfo.ID : 0);
				}
				catch
				{
					this.AccountRestrictions = StringTable.Get(2141027462);
				}
				this.ExportSettings = exportSettings;
				if (exportSettings != null)
				{
					this.AccountRestrictions = exportSettings.ModelConflictMessage;
				}
			}

			internal void LoadBuildingModels(object state)
			{
				UploadClient.ViewBuilding building = this.SelectedBuilding as UploadClient.ViewBuilding;
				if (building == null)
				{
					return;
				}
				if (building.BaseID == 0)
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
				this.LoadModelSettings(null);
			}

			private ValueTuple<List<ModelItem>, ModelItem> CreateModelItems(UploadClient.ViewBuilding building)
			{
				UploadClient service = Options.CreateReference();
				List<UploadClient.ViewBuildingModel> list = null;
				try
				{
					list = service.GetBuildingModels(building.BuildingID).Cast<UploadClient.ViewBuildingModel>().ToList<UploadClient.ViewBuildingModel>();
				}
				catch
				{
				}
				Options.SetIsDirty(service.GetSiteRestrictions(building.BuildingID, null).HasElements);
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
					foreach (UploadClient.ViewBuildingModel modelInfo in list)
					{
						ExportViewModel.ModelItemRecord record = new ExportViewModel.ModelItemRecord();
						record.model = modelInfo;
						record.FileName = ((modelInfo.MainUpload != null) ? modelInfo.MainUpload.FileName : null);
						record.modelName = modelInfo.Name;
						record.isLinked = modelInfo.Surroundings;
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
				ModelItem selected = (items.FirstOrDefault(new Func<ModelItem, bool>(this.IsSavedModel)) ?? items[0]);
				return new ValueTuple<List<ModelItem>, ModelItem>(items, selected);
			}

			private bool IsSavedModel(ModelItem modelItem)
			{
				return modelItem.HasFile() && modelItem.GetKey() == ((this.ExportSettings != null) ? this.ExportSettings.SelectedModelID.ToString() : null);
			}

			internal sealed class NamedModelItem : ModelItem, IEquatable<ModelItem>
			{
				private string displayKey;

				private UploadClient.ViewBuildingModel modelInfo;

				public string FileName { get; set; }

				public string GetDisplayKey()
				{
					return this.displayKey;
				}

				public void SetDisplayKey(string value)
				{
					this.displayKey = value;
				}

				public UploadClient.ViewBuildingModel GetModelInfo()
				{
					return this.modelInfo;
				}

				public void SetModelInfo(UploadClient.ViewBuildingModel value)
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

				public UploadClient.ViewBuildingModel GetModel()
				{
					return this.GetModelInfo();
				}

				public bool HasFile()
				{
					return !string.IsNullOrWhiteSpace(this.GetFileName()) && !string.IsNullOrWhiteSpace(this.GetDisplayKey());
				}

				public bool Equals(ModelItem other)
				{
					return other != null && other.GetKey() == this.GetDisplayKey();
				}
			}

			internal sealed class ModelItemRecord : ModelItem, IEquatable<ModelItem>
			{
				public bool isLinked;

				public string modelName;

				public UploadClient.ViewBuildingModel model;

				public string FileName { get; set; }

				public string GetFileName()
				{
					return this.FileName;
				}

				public string GetKey()
				{
					UploadClient.ViewBuildingModel modelInfo = this.model;
					return (modelInfo != null) ? modelInfo.ID.ToString() : null;
				}

				public UploadClient.ViewBuildingModel GetModel()
				{
					return this.model;
				}

				public bool HasFile()
				{
					return this.model != null;
				}

				public bool Equals(ModelItem other)
				{
					string text = ((other != null) ? other.GetKey() : null);
					UploadClient.ViewBuildingModel modelInfo = this.model;
					return text == ((modelInfo != null) ? new int?(modelInfo.ID) : null).ToString();
				}
			}
		}
	}
}
