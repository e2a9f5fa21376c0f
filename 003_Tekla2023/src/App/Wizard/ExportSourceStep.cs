using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using Tekla.Structures.Model;

namespace App.Wizard
{
	public sealed class ExportSourceStep : UserControl, IExportStep, IChangeNotifier, IComponentConnector
	{
		public sealed class ExportViewModel : ViewModelBase, IChangeNotifier
		{
			public sealed class ExportItem : NamedItemBase
			{
				private int elementCount;

				private string name;

				public int ElementCount
				{
					get
					{
						return elementCount;
					}
					set
					{
						if (elementCount == value)
						{
							return;
						}
						elementCount = value;
						OnPropertyChanged(ResourceStrings.GetString(1300082077));
						OnPropertyChanged(ResourceStrings.GetString(1300090756));
					}
				}

				public override string Name
				{
					get
					{
						if (elementCount > 0)
						{
							return name + ResourceStrings.GetString(1300082048) + elementCount.ToString() + ResourceStrings.GetString(1300082174);
						}
						return name;
					}
					set
					{
						name = value;
					}
				}
			}

			internal sealed class ExportLoader
			{
				public string ViewName;

				public ExportViewModel Owner;

				public bool HasReferenceModels;

				internal bool MatchesViewName(Tekla.Structures.Model.UI.View view)
				{
					return ViewName.EndsWith(view.Name);
				}

				internal void BuildItemTree()
				{
					List<ExportItem> exportItems = new List<ExportItem>();
					exportItems.Add(new ExportItem
					{
						Name = ResourceStrings.GetString(1300082003)
					});
					exportItems.Add(new ExportItem
					{
						Name = ResourceStrings.GetString(1300081988)
					});
					exportItems.Add(new ExportItem
					{
						Name = ResourceStrings.GetString(1300082090)
					});
					Owner.List = new BindableList<ExportItem>(exportItems);
					Owner.LinkWarningVisible = HasReferenceModels;
				}
			}

			private BindableList<ExportItem> items;

			private bool nextEnabled;

			private bool linkWarningVisible;

			private bool noSelectedObjectsVisible;

			private int selectedIndex;

			private Dispatcher dispatcher;

			public bool SelectionTracking;

			private DrawingExport options;

			private List<ModelObject> exportElements;

			private EventHandler nextEnabledChanged;

			public Tekla.Structures.Model.UI.View SelectedView;

			private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

			private static Events selectionEvents = new Events();

			private Events.SelectionChangeDelegate selectionHandler;

			public ExportViewModel()
			{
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

			public BindableList<ExportItem> List
			{
				get
				{
					return items;
				}
				set
				{
					if (items == value)
					{
						return;
					}
					items = value;
					OnPropertyChanged(ResourceStrings.GetString(1300094764));
				}
			}

			public List<ModelObject> ExportElements
			{
				get
				{
					return exportElements;
				}
				set
				{
					exportElements = value;
				}
			}

			public void AddNextEnabledHandler(EventHandler x)
			{
				EventHandler eventHandler = nextEnabledChanged;
				while (true)
				{
					EventHandler previous = eventHandler;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, x);
					eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, combined, previous);
					if (eventHandler == previous)
					{
						break;
					}
				}
			}

			public void RemoveNextEnabledHandler(EventHandler x)
			{
				EventHandler eventHandler = nextEnabledChanged;
				while (true)
				{
					EventHandler previous = eventHandler;
					EventHandler remaining = (EventHandler)Delegate.Remove(previous, x);
					eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, remaining, previous);
					if (eventHandler == previous)
					{
						break;
					}
				}
			}

			public bool LinkWarningVisible
			{
				get
				{
					return linkWarningVisible;
				}
				set
				{
					if (value != linkWarningVisible)
					{
						linkWarningVisible = value;
						OnPropertyChanged(ResourceStrings.GetString(1300082166));
					}
				}
			}

			public bool NoSelectedObjectsVisible
			{
				get
				{
					return noSelectedObjectsVisible;
				}
				set
				{
					if (noSelectedObjectsVisible == value)
					{
						return;
					}
					noSelectedObjectsVisible = value;
					OnPropertyChanged(ResourceStrings.GetString(1300082143));
				}
			}

			public int SelectedIndex
			{
				get
				{
					return selectedIndex;
				}
				set
				{
					if (selectedIndex == value)
					{
						return;
					}
					selectedIndex = value;
					OnPropertyChanged(ResourceStrings.GetString(1300081726));
					if (selectedIndex < 2)
					{
						NextEnabled = true;
					}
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
					if (nextEnabled == value)
					{
						return;
					}
					nextEnabled = value;
					OnPropertyChanged(ResourceStrings.GetString(1300091754));
					asyncOperation.Post(delegate
					{
						EventHandler eventHandler = nextEnabledChanged;
						if (eventHandler != null)
						{
							eventHandler(null, null);
						}
					}, null);
				}
			}

			internal void LoadViews(object x)
			{
				ExportLoader loader = new ExportLoader();
				loader.Owner = this;
				Dispatcher dispatcher = x as Dispatcher;
				if (dispatcher == null)
				{
					return;
				}
				SelectedIndex = 1;
				NextEnabled = false;
				IEnumerable<Tekla.Structures.Model.UI.View> views = BasePointHelper.GetViews(Options.Model);
				IntPtr windowHandle = BasePointHelper.GetTopLevelHandle();
				loader.ViewName = HandleValidator.GetInstance().GetWindowTitle(windowHandle);
				SelectedView = views != null ? views.FirstOrDefault(loader.MatchesViewName) : null;
				ModelObjectEnumerator.AutoFetch = false;
				loader.HasReferenceModels = Options.Model.GetModelObjectSelector().GetAllObjectsWithType(new Type[] { typeof(ReferenceModelObject), typeof(ReferenceModel) }).GetSize() > 0;
				NextEnabled = true;
				ModelObjectEnumerator.AutoFetch = true;
				this.dispatcher = this.dispatcher ?? dispatcher;
				RunOnDispatcher(dispatcher, loader.BuildItemTree);
			}

			public void StartTracking()
			{
				SelectionTracking = true;
				selectionEvents.SelectionChange += selectionHandler = delegate
				{
					ThreadPool.QueueUserWorkItem(UpdateSelection, dispatcher);
					if (HandleValidator.GetCurrentWindowHandle() != WizardWindow.GetWindowHandle())
					{
						HandleValidator.GetInstance().ActivateWindow(WizardWindow.GetWindowHandle());
					}
				};
				selectionEvents.Register();
			}

			public void StopTracking()
			{
				SelectionTracking = false;
				selectionEvents.SelectionChange -= selectionHandler;
				selectionEvents.UnRegister();
			}

			/// <summary>
			/// Takes the objects selected in the model as the objects to export, shows their number on the last choice
			/// (the selected objects; the first two choices do not depend on the selection) and lets the user go on
			/// with that choice only when something is selected.
			/// </summary>
			internal void UpdateSelection(object state)
			{
				List<ModelObject> selected = new Tekla.Structures.Model.UI.ModelObjectSelector().GetSelectedObjects().OfType<ModelObject>().ToList();
				ExportElements = selected;
				RunOnDispatcher(state as Dispatcher, delegate
				{
					if (items != null && items.Count > 2)
					{
						items[2].ElementCount = selected.Count;
					}
					NoSelectedObjectsVisible = selected.Count == 0;
					if (selectedIndex >= 2)
					{
						NextEnabled = selected.Count > 0;
					}
				});
			}
		}

		private ChangedHandler optionsChanged;

		private EventHandler stateChanged;

		internal ComboBox ViewComboBox;

		private bool contentLoaded;

		public event ChangedHandler OptionsChanged
		{
			add
			{
				ChangedHandler handler = optionsChanged;
				while (true)
				{
					ChangedHandler previous = handler;
					ChangedHandler combined = (ChangedHandler)Delegate.Combine(previous, value);
					handler = Interlocked.CompareExchange(ref optionsChanged, combined, previous);
					if (handler == previous)
					{
						break;
					}
				}
			}
			remove
			{
				ChangedHandler handler = optionsChanged;
				while (true)
				{
					ChangedHandler previous = handler;
					ChangedHandler remaining = (ChangedHandler)Delegate.Remove(previous, value);
					handler = Interlocked.CompareExchange(ref optionsChanged, remaining, previous);
					if (handler == previous)
					{
						break;
					}
				}
			}
		}

		public event EventHandler StateChanged
		{
			add
			{
				EventHandler eventHandler = stateChanged;
				while (true)
				{
					EventHandler previous = eventHandler;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					eventHandler = Interlocked.CompareExchange(ref stateChanged, combined, previous);
					if (eventHandler == previous)
					{
						break;
					}
				}
			}
			remove
			{
				EventHandler eventHandler = stateChanged;
				while (true)
				{
					EventHandler previous = eventHandler;
					EventHandler remaining = (EventHandler)Delegate.Remove(previous, value);
					eventHandler = Interlocked.CompareExchange(ref stateChanged, remaining, previous);
					if (eventHandler == previous)
					{
						break;
					}
				}
			}
		}

		public ExportSourceStep()
		{
			InitializeComponent();
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				SetViewModel(new ExportViewModel());
				GetViewModel().AddNextEnabledHandler(OnNextEnabledChanged);
			}
		}

		public ExportViewModel GetViewModel()
		{
			return (ExportViewModel)DataContext;
		}

		public void SetViewModel(ExportViewModel x)
		{
			base.DataContext = x;
		}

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

		public string Title
		{
			get
			{
				return ResourceStrings.GetString(1300081698);
			}
		}

		public bool NextEnabled
		{
			get
			{
				return GetViewModel().NextEnabled;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool IsSkipped()
		{
			return !GetViewModel().Options.IsEnabled;
		}

		private void OnViewSelectionChanged(object x, SelectionChangedEventArgs y)
		{
			WaitCallback callBack = GetViewModel().UpdateSelection;
			ThreadPool.QueueUserWorkItem(callBack, Dispatcher);
		}

		private void OnNextEnabledChanged(object x, EventArgs y)
		{
			EventHandler eventHandler = stateChanged;
			if (eventHandler != null)
			{
				eventHandler(x, y);
			}
		}

		public void OnInitialized()
		{
		}

		public void Proceed()
		{
			if (optionsChanged != null)
			{
				Options.IsAutoNaming = GetViewModel().SelectedIndex > 0;
				Options.SelectedObjects = GetViewModel().ExportElements;
				DrawingExport value = GetViewModel().Options;
				int? imageId = GetViewModel().SelectedView?.Identifier.ID;
				value.ImageId = imageId;
				DrawingExport value2 = GetViewModel().Options;
				Tekla.Structures.Model.UI.View view = GetViewModel().SelectedView;
				value2.ImageName = view != null ? view.Name : null;
				optionsChanged();
			}
		}

		public void BeginLoad()
		{
			if (!GetViewModel().SelectionTracking)
			{
				GetViewModel().StartTracking();
			}
			GetViewModel().List = null;
			ThreadPool.QueueUserWorkItem(GetViewModel().LoadViews, Dispatcher);
		}

		public void OnActivated()
		{
			GetViewModel().UpdateSelection(null);
		}

		public void OnDeactivated()
		{
			GetViewModel().StopTracking();
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (contentLoaded)
			{
				return;
			}
			contentLoaded = true;
			Uri resourceLocator = new Uri(ResourceStrings.GetString(1300081675), UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		void IComponentConnector.Connect(int x, object y)
		{
			if (x == 1)
			{
				ViewComboBox = (ComboBox)y;
				ViewComboBox.SelectionChanged += OnViewSelectionChanged;
				return;
			}
			contentLoaded = true;
		}
	}
}
