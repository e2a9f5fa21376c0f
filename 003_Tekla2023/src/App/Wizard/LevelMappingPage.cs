using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using PluginCore.RPC;
using Tekla.Structures.Drawing;
using AsyncOperation = System.ComponentModel.AsyncOperation;
using AsyncOperationManager = System.ComponentModel.AsyncOperationManager;

using MappingService = ChangeSummary.UploadClient;
using LevelMapping = ChangeSummary.UploadClient.LevelMapping;
using ViewLevel = ChangeSummary.UploadClient.ViewLevel;
using ResponseLevelsElevationMapping = ChangeSummary.UploadClient.ResponseLevelsElevationMapping;

namespace App.Wizard
{
	public sealed class LevelMappingPage : UserControl, IExportStep, IChangeNotifier, IComponentConnector, IStyleConnector
	{
		public sealed class LevelMappingViewModel : ViewModelBase, IChangeNotifier
		{
			private bool nextEnabled;

			private BindableList<PlanLevel> list;

			private EventHandler nextEnabledChanged;

			private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

			private DrawingExport options;

			public BindableList<PlanLevel> List
			{
				get
				{
					return list;
				}
				set
				{
					if (list == value)
					{
						return;
					}
					list = value;
					OnPropertyChanged(ResourceStrings.GetString(1300094764));
				}
			}

			public bool NextEnabled
			{
				get
				{
					return nextEnabled;
				}
				set
				{
					if (nextEnabled != value)
					{
						nextEnabled = value;
						OnPropertyChanged(ResourceStrings.GetString(1300091754));
						asyncOperation.Post(delegate(object state)
						{
							EventHandler eventHandler = nextEnabledChanged;
							if (eventHandler != null)
							{
								eventHandler(null, null);
							}
						}, null);
					}
				}
			}

			public DrawingExport Options
			{
				get
				{
					return options;
				}
				set
				{
					options = value;
				}
			}

			public void AddNextEnabledChangedHandler(EventHandler handler)
			{
				EventHandler eventHandler = nextEnabledChanged;
				EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
					eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, value, eventHandler2);
				}
				while ((object)eventHandler != eventHandler2);
			}

			public void RemoveNextEnabledChangedHandler(EventHandler handler)
			{
				EventHandler eventHandler = nextEnabledChanged;
				EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
					eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, value, eventHandler2);
				}
				while ((object)eventHandler != eventHandler2);
			}

			internal void Load(object state)
			{
				NextEnabled = false;
				List<ViewLevel> levels = new List<ViewLevel>();
				Dictionary<double, string> elevationMappings = new Dictionary<double, string>();
				LevelMapping mapping = null;
				try
				{
					MappingService service = Options.CreateIdentity();
					mapping = service.GetLevelMapping(Options.DrawingCounter, Options.PartCounter);
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex);
				}
				if (mapping?.Levels?.Count > 0)
				{
					levels = mapping.Levels.ToList();
				}
				if (mapping?.ElevationMappings != null)
				foreach (ResponseLevelsElevationMapping elevationMapping in mapping.ElevationMappings)
				{
					elevationMappings[elevationMapping.Elevation] = elevationMapping.ExternalID;
				}
				levels = levels.Where((ViewLevel x) => x.Elevation.HasValue && !double.IsNaN(x.Elevation.Value)).ToList();
				List<CalbedexLevel> calbedexLevels = new List<CalbedexLevel>();
				foreach (ViewLevel item in levels)
				{
					if (item.Elevation.HasValue)
					{
						CalbedexLevel calbedexLevel = new CalbedexLevel
						{
							ExternalID = item.ExternalID,
							Name = item.Name,
							Elevation = item.Elevation
						};
						calbedexLevels.Add(calbedexLevel);
					}
				}
				byte[] content = Options.GetContentBytes();
				Dictionary<string, PlanLevel> planLevels = new Dictionary<string, PlanLevel>();
				RunOnDispatcher(state as Dispatcher, delegate
				{
					List<View> views = Options.Entries
						.Where((DrawingExport.DrawingEntry x) => x.View != null && TeklaHelpers.IsPlanarView(x.View))
						.Select((DrawingExport.DrawingEntry x) => x.View)
						.ToList();
					foreach (View view in views)
					{
						double elevation = UnitConverter.ToInternalDistance(Math.Round(view.ViewCoordinateSystem.Origin.Z, 2));
						string levelKey = BasePointHelper.ComputeKeyedHash(elevation, content);
						PlanLevel value;
						if (!planLevels.TryGetValue(levelKey, out value))
						{
							double levelElevation = elevation + Options.Options.Y;
							value = new PlanLevel
							{
								Elevation = levelElevation,
								CalbedexLevelIndex = -1,
								CalbedexLevelList = new List<CalbedexLevel>(),
								Name = view.Name,
								LevelKey = levelKey
							};
							value.CalbedexLevelList.AddRange(calbedexLevels);
							value.NewLevelText = (value.TeklaLevelName = value.Name + ResourceStrings.GetString(1300081797) + value.Elevation.ToString(ResourceStrings.GetString(1300081906), CultureInfo.InvariantCulture) + ResourceStrings.GetString(1300081897));
							planLevels.Add(value.LevelKey, value);
						}
					}
					foreach (PlanLevel planLevel in planLevels.Values.OrderBy((PlanLevel x) => x.Elevation))
					{
						double nearestMappingDistance = 0.01;
						string nearestLevelExternalID = null;
						foreach (KeyValuePair<double, string> elevationMapping in elevationMappings)
						{
							double distance = Math.Abs(elevationMapping.Key - planLevel.Elevation);
							if (distance < nearestMappingDistance)
							{
								nearestMappingDistance = distance;
								nearestLevelExternalID = elevationMapping.Value;
							}
						}
						int nearestIndex = -1;
						double nearestDistance = 0.2;
						for (int i = 0; i < levels.Count; i++)
						{
							ViewLevel viewLevel = levels[i];
							double distance = Math.Abs(viewLevel.Elevation.Value - planLevel.Elevation);
							if (distance < nearestDistance)
							{
								nearestIndex = i;
								nearestDistance = distance;
							}
							if (levels[i].ExternalID == nearestLevelExternalID)
							{
								planLevel.CalbedexLevelIndex = i;
							}
						}
						if (nearestIndex >= 0)
						{
							if (planLevel.CalbedexLevelIndex < 0)
							{
								planLevel.CalbedexLevelIndex = nearestIndex;
							}
						}
						else
						{
							planLevel.CalbedexLevelList.Add(new CalbedexLevel
							{
								Name = ResourceStrings.GetString(1300081894),
								ExternalID = null,
								Elevation = null
							});
							if (planLevel.CalbedexLevelIndex < 0)
							{
								planLevel.CalbedexLevelIndex = planLevel.CalbedexLevelList.Count - 1;
							}
						}
						planLevel.CalbedexLevelText = planLevel.CalbedexLevelList[planLevel.CalbedexLevelIndex].Name;
					}
					List = new BindableList<PlanLevel>(planLevels.Values.OrderBy((PlanLevel x) => x.Elevation).ToList());
				});
				NextEnabled = true;
			}

			public LevelMappingViewModel()
			{
			}
		}

		private bool contentLoaded;

		public string Title
		{
			get
			{
				return ResourceStrings.GetString(1300079390);
			}
		}

		public bool NextEnabled
		{
			get
			{
				return GetViewModel().NextEnabled;
			}
		}

		public event ChangedHandler Completed;

		public event EventHandler NextEnabledChanged;

		public DrawingExport Options
		{
			get
			{
				return GetViewModel().Options;
			}
			set
			{
				GetViewModel().Options = value;
			}
		}

		public LevelMappingPage()
		{
			InitializeComponent();
			SetViewModel(new LevelMappingViewModel());
			GetViewModel().AddNextEnabledChangedHandler(OnViewModelNextEnabledChanged);
		}

		public LevelMappingViewModel GetViewModel()
		{
			return (LevelMappingViewModel)base.DataContext;
		}

		public void SetViewModel(LevelMappingViewModel viewModel)
		{
			base.DataContext = viewModel;
		}

		public void OnDeactivated()
		{
		}

		public void Proceed()
		{
			if (Completed == null)
			{
				return;
			}
			BindableList<PlanLevel> list = GetViewModel().List;
			List<PlanLevel> missingNames = list.Where((PlanLevel x) => x.CalbedexLevelIndex == x.CalbedexLevelList.Count - 1 && string.IsNullOrWhiteSpace(x.NewLevelText)).ToList();
			if (missingNames.Any())
			{
				string text = ResourceStrings.GetString(1300081877) + Environment.NewLine;
				text = missingNames.Aggregate(text, (string current, PlanLevel level) => current + ResourceStrings.GetString(1300081803) + level.Name + Environment.NewLine);
				MessageBox.Show(text, ResourceStrings.GetString(1300097264), MessageBoxButton.OK);
				return;
			}
			GetViewModel().Options.Levels.Clear();
			foreach (PlanLevel item in GetViewModel().List)
			{
				DrawingExport.LevelRecord record = new DrawingExport.LevelRecord
				{
					LevelName = item.LevelKey
				};
				record.Elevation = ((item.CalbedexLevelIndex >= 0) ? item.CalbedexLevelList[item.CalbedexLevelIndex].Elevation : null);
				record.LevelCode = ((item.CalbedexLevelIndex >= 0) ? item.CalbedexLevelList[item.CalbedexLevelIndex].ExternalID : null);
				record.LevelNumber = item.NewLevelText.Trim();
				GetViewModel().Options.Levels.Add(record);
			}
			Completed();
		}

		public void BeginLoad()
		{
			GetViewModel().List = null;
			WaitCallback callBack = GetViewModel().Load;
			ThreadPool.QueueUserWorkItem(callBack, base.Dispatcher);
		}

		public void OnActivated()
		{
		}

		[SpecialName]
		public bool IsSkipped()
		{
			return CheckCanSkip();
		}

		private bool CheckCanSkip()
		{
			if (!Options.IncludeBolts)
			{
				return true;
			}
			foreach (DrawingExport.DrawingEntry item in Options.Entries)
			{
				if (item.View == null)
				{
					continue;
				}
				if (TeklaHelpers.IsPlanarView(item.View))
				{
					return false;
				}
			}
			return true;
		}

		private void OnViewModelNextEnabledChanged(object sender, EventArgs e)
		{
			EventHandler eventHandler = NextEnabledChanged;
			if (eventHandler != null)
			{
				eventHandler(sender, e);
			}
		}

		private void OnComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			PlanLevel level = ((comboBox != null) ? comboBox.DataContext : null) as PlanLevel;
			if (level == null)
			{
				return;
			}
			int selectedIndex = comboBox.SelectedIndex;
			string name = comboBox.Name;
			if (name == ResourceStrings.GetString(1300079362))
			{
				if (level.CalbedexLevelIndex != selectedIndex)
				{
					level.CalbedexLevelIndex = selectedIndex;
				}
				if (level.CalbedexLevelIndex >= 0)
				{
					level.CalbedexLevelText = level.CalbedexLevelList[selectedIndex].Name;
				}
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!contentLoaded)
			{
				contentLoaded = true;
				Uri resourceLocator = new Uri(ResourceStrings.GetString(1300079476), UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			contentLoaded = true;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void IStyleConnector.Connect(int connectionId, object target)
		{
			if (connectionId == 1)
			{
				((ComboBox)target).SelectionChanged += new SelectionChangedEventHandler(OnComboBoxSelectionChanged);
			}
		}
	}
}
