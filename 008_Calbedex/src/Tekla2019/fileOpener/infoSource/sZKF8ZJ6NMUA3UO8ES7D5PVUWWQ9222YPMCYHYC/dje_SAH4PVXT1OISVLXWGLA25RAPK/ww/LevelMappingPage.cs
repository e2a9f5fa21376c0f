#pragma warning disable
using Calbedex.Plugins.Core.RPC;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Threading;
using Tekla.Structures.Drawing;

namespace a
{
	public sealed class LevelMappingPage : UserControl, IExportHost, IPropertyNotifier, IComponentConnector, IStyleConnector
	{
		public sealed class LevelMappingViewModel : DispatchedViewModel, IPropertyNotifier
		{
			private bool nextEnabled;

			private ObservableList<LevelRow> list;

			private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private EventHandler nextEnabledChanged;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private ExportOptions options;

			public ObservableList<LevelRow> List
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
					OnPropertyChanged(StringTable.Get(258923013));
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
						OnPropertyChanged(StringTable.Get(258917955));
						asyncOperation.Post(RaiseNextEnabledChanged, null);
					}
				}
			}

			public ExportOptions Options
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

			public void AddNextEnabledChanged(EventHandler handler)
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

			public void RemoveNextEnabledChanged(EventHandler handler)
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

			internal override void Load(object dispatcher)
			{
				NextEnabled = false;
				List<ViewLevel> levels = new List<ViewLevel>();
				Dictionary<double, string> elevationMappings = new Dictionary<double, string>();
				LevelMapping levelMapping = null;
				try
				{
					LevelService levelService = Options.CreateLevelService();
					levelMapping = levelService.GetLevelMapping(Options.ProjectId, Options.FileId);
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex);
				}
				if (levelMapping?.Levels?.Count > 0)
				{
					levels = levelMapping.Levels.ToList();
				}
				if (levelMapping?.ElevationMappings != null)
				foreach (ResponseLevelsElevationMapping elevationMapping in levelMapping.ElevationMappings)
				{
					elevationMappings[elevationMapping.Elevation] = elevationMapping.ExternalID;
				}
				levels = (from x in levels
					where x.Elevation.HasValue && !double.IsNaN(x.Elevation.Value)
					select x).ToList();
				List<CalbedexLevel> calbedexLevels = new List<CalbedexLevel>();
				foreach (ViewLevel level in levels)
				{
					if (level.Elevation.HasValue)
					{
						CalbedexLevel item = new CalbedexLevel
						{
							ExternalID = level.ExternalID,
							Name = level.Name,
							Elevation = level.Elevation
						};
						calbedexLevels.Add(item);
					}
				}
				byte[] codeSeed = Options.GetCodeSeed();
				Dictionary<string, LevelRow> rows = new Dictionary<string, LevelRow>();
				InvokeOnDispatcher(dispatcher as Dispatcher, () => FillList(codeSeed, rows, calbedexLevels, elevationMappings, levels));
				NextEnabled = true;
			}

			private void FillList(byte[] codeSeed, Dictionary<string, LevelRow> rows, List<CalbedexLevel> calbedexLevels, Dictionary<double, string> elevationMappings, List<ViewLevel> levels)
			{
				List<View> list = (from x in Options.ViewItems
					where x.View != null && ViewChecks.IsLevelView(x.View)
					select x.View).ToList();
				foreach (View view in list)
				{
					double elevation = Units.FromModelUnits(Math.Round(view.ViewCoordinateSystem.Origin.Z, 2));
					string code = LevelCodes.FromElevation(elevation, codeSeed);
					if (rows.TryGetValue(code, out var value))
					{
						continue;
					}
					double shiftedElevation = elevation + Options.Offset.Y;
					value = new LevelRow
					{
						Elevation = shiftedElevation,
						CalbedexLevelIndex = -1,
						CalbedexLevelList = new List<CalbedexLevel>(),
						Name = view.Name,
						Code = code
					};
					value.CalbedexLevelList.AddRange(calbedexLevels);
					value.NewLevelText = (value.TeklaLevelName = value.Name + StringTable.Get(258929818) + value.Elevation.ToString(StringTable.Get(258903007), CultureInfo.InvariantCulture) + StringTable.Get(258930531));
					rows.Add(value.Code, value);
				}
				foreach (LevelRow item in from x in rows.Values
					orderby x.Elevation
					select x)
				{
					double num5 = 0.01;
					string value2 = null;
					foreach (KeyValuePair<double, string> elevationMapping in elevationMappings)
					{
						double num6 = Math.Abs(elevationMapping.Key - item.Elevation);
						if (num6 < num5)
						{
							num5 = num6;
							value2 = elevationMapping.Value;
						}
					}
					int num7 = -1;
					double num8 = 0.2;
					for (int i = 0; i < levels.Count; i++)
					{
						ViewLevel viewLevel = levels[i];
						double num9 = Math.Abs(viewLevel.Elevation.Value - item.Elevation);
						if (num9 < num8)
						{
							num7 = i;
							num8 = num9;
						}
						if (levels[i].ExternalID == value2)
						{
							item.CalbedexLevelIndex = i;
						}
					}
					if (num7 < 0)
					{
						item.CalbedexLevelList.Add(new CalbedexLevel
						{
							Name = StringTable.Get(258930540),
							ExternalID = null,
							Elevation = null
						});
						if (item.CalbedexLevelIndex < 0)
						{
							item.CalbedexLevelIndex = item.CalbedexLevelList.Count - 1;
						}
					}
					else
					{
						if (item.CalbedexLevelIndex < 0)
						{
							item.CalbedexLevelIndex = num7;
						}
					}
					item.CalbedexLevelText = item.CalbedexLevelList[item.CalbedexLevelIndex].Name;
				}
				List = new ObservableList<LevelRow>((from x in rows.Values
					orderby x.Elevation
					select x).ToList());
			}

			private void RaiseNextEnabledChanged(object state)
			{
				EventHandler eventHandler = nextEnabledChanged;
				if (eventHandler != null)
				{
					eventHandler(null, null);
				}
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private RefreshHandler completed;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EventHandler nextEnabledChanged;

		private bool contentLoaded;

		public event RefreshHandler Completed
		{
			add
			{
				RefreshHandler handler = completed;
				RefreshHandler previous;
				do
				{
					previous = handler;
					RefreshHandler value2 = (RefreshHandler)Delegate.Combine(previous, value);
					handler = Interlocked.CompareExchange(ref completed, value2, previous);
				}
				while ((object)handler != previous);
			}
			remove
			{
				RefreshHandler handler = completed;
				RefreshHandler previous;
				do
				{
					previous = handler;
					RefreshHandler value2 = (RefreshHandler)Delegate.Remove(previous, value);
					handler = Interlocked.CompareExchange(ref completed, value2, previous);
				}
				while ((object)handler != previous);
			}
		}

		public event EventHandler NextEnabledChanged
		{
			add
			{
				EventHandler eventHandler = nextEnabledChanged;
				EventHandler previous;
				do
				{
					previous = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Combine(previous, value);
					eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, value2, previous);
				}
				while ((object)eventHandler != previous);
			}
			remove
			{
				EventHandler eventHandler = nextEnabledChanged;
				EventHandler previous;
				do
				{
					previous = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Remove(previous, value);
					eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, value2, previous);
				}
				while ((object)eventHandler != previous);
			}
		}

		public string Title => StringTable.Get(258930484);

		public bool NextEnabled => GetViewModel().NextEnabled;

		public LevelMappingPage()
		{
			InitializeComponent();
			SetViewModel(new LevelMappingViewModel());
			GetViewModel().AddNextEnabledChanged(OnViewModelNextEnabledChanged);
		}

		public void SetViewModel(LevelMappingViewModel dataContext)
		{
			base.DataContext = dataContext;
		}

		public LevelMappingViewModel GetViewModel()
		{
			return (LevelMappingViewModel)base.DataContext;
		}

		public ExportOptions Options
		{
			get
			{
				return GetViewModel().Options;
			}
			set
			{
				LevelMappingViewModel viewModel = GetViewModel();
				ExportOptions options = value;
				viewModel.Options = options;
			}
		}

		[SpecialName]
		public bool CanSkip()
		{
			return HasNoLevelViews();
		}

		private bool HasNoLevelViews()
		{
			if (!Options.MapLevels)
			{
				return true;
			}
			foreach (ExportOptions.ViewItem item in Options.ViewItems)
			{
				if (item.View != null && ViewChecks.IsLevelView(item.View))
				{
					return false;
				}
			}
			return true;
		}

		private void OnViewModelNextEnabledChanged(object sender, EventArgs e)
		{
			EventHandler eventHandler = nextEnabledChanged;
			if (eventHandler != null)
			{
				eventHandler(sender, e);
			}
		}

		private void OnLevelComboSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			object dataContext = comboBox?.DataContext;
			LevelRow row = dataContext as LevelRow;
			if (row == null)
			{
				return;
			}
			int selectedIndex = comboBox.SelectedIndex;
			string name = comboBox.Name;
			string text = name;
			if (text != StringTable.Get(258930440))
			{
				return;
			}
			if (row.CalbedexLevelIndex != selectedIndex)
			{
				row.CalbedexLevelIndex = selectedIndex;
			}
			if (row.CalbedexLevelIndex >= 0)
			{
				row.CalbedexLevelText = row.CalbedexLevelList[selectedIndex].Name;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!contentLoaded)
			{
				contentLoaded = true;
				Uri resourceLocator = new Uri(StringTable.Get(258930462), UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			contentLoaded = true;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IStyleConnector.Connect(int connectionId, object target)
		{
			if (connectionId == 1)
			{
				((ComboBox)target).SelectionChanged += OnLevelComboSelectionChanged;
			}
		}

		public void Activate()
		{
		}

		public void Next()
		{
			if (completed == null)
			{
				return;
			}
			List<LevelRow> source = (from x in GetViewModel().List
				where x.CalbedexLevelIndex == x.CalbedexLevelList.Count - 1 && string.IsNullOrWhiteSpace(x.NewLevelText)
				select x).ToList();
			if (source.Any())
			{
				string text = StringTable.Get(258930559) + Environment.NewLine;
				string caption = StringTable.Get(258878810);
				string text2 = source.Aggregate(text, (string s, LevelRow i) => s + StringTable.Get(258929804) + i.Name + Environment.NewLine);
				MessageBox.Show(text2, caption, MessageBoxButton.OK);
				return;
			}
			GetViewModel().Options.LevelAssignments.Clear();
			foreach (LevelRow item in GetViewModel().List)
			{
				ExportOptions.LevelAssignment assignment = new ExportOptions.LevelAssignment
				{
					Code = item.Code
				};
				assignment.Elevation = ((item.CalbedexLevelIndex >= 0) ? item.CalbedexLevelList[item.CalbedexLevelIndex].Elevation : null);
				assignment.ExternalId = ((item.CalbedexLevelIndex >= 0) ? item.CalbedexLevelList[item.CalbedexLevelIndex].ExternalID : null);
				assignment.NewLevelName = item.NewLevelText.Trim();
				GetViewModel().Options.LevelAssignments.Add(assignment);
			}
			completed();
		}

		public void Load()
		{
			GetViewModel().List = null;
			ThreadPool.QueueUserWorkItem(GetViewModel().Load, Dispatcher);
		}

		public void Deactivate()
		{
		}
	}
}
#pragma warning restore
