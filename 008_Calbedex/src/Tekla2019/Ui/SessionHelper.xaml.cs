/*
 * Runs a step-by-step export wizard: the window sets a WizardViewModel as its DataContext and
 * copies the page controller's state into it, refreshing button flags and title when a page loads
 * and recoloring the side menu when the selection changes. Callers fill the shared
 * DrawingExportModel through the Set methods and read it back with GetExportSettings. Export hides
 * the window with IsExportEnabled true, while Cancel or closing sets it false, and all three
 * release the geometry page.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Tekla.Structures.Model;

namespace App.ExportWizard
{
	public sealed partial class SessionHelper : Window
	{
		/// <summary>
		/// Bindable state for the wizard's buttons, menu and title; each setter stores the value
		/// and raises a change notification only when the value differs, so a repeated refresh with
		/// equal values stays silent.
		/// </summary>
		public sealed class WizardViewModel : ViewModelBase
		{
			private ImageSource logo;

			private bool prevEnabled;

			private bool nextEnabled;

			private bool cancelEnabled;

			private bool exportEnabled;

			private int menuSelectedIndex;

			private string title;

			public ImageSource CalbedexLogo
			{
				get
				{
					return logo;
				}
				set
				{
					bool flag = logo == value;
					if (!flag)
					{
						logo = value;
						OnPropertyChanged(StringTable.Get(522402322));
					}
				}
			}

			public bool PrevEnabled
			{
				get
				{
					return prevEnabled;
				}
				set
				{
					if (prevEnabled != value)
					{
						prevEnabled = value;
						OnPropertyChanged(StringTable.Get(522403298));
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
					if (nextEnabled != value)
					{
						nextEnabled = value;
						OnPropertyChanged(StringTable.Get(522407746));
					}
				}
			}

			public bool CancelEnabled
			{
				get
				{
					return cancelEnabled;
				}
				set
				{
					if (cancelEnabled != value)
					{
						cancelEnabled = value;
						OnPropertyChanged(StringTable.Get(522403312));
					}
				}
			}

			public bool ExportEnabled
			{
				get
				{
					return exportEnabled;
				}
				set
				{
					if (exportEnabled != value)
					{
						exportEnabled = value;
						OnPropertyChanged(StringTable.Get(522403276));
					}
				}
			}

			public int MenuSelectedIndex
			{
				get
				{
					return menuSelectedIndex;
				}
				set
				{
					if (menuSelectedIndex != value)
					{
						menuSelectedIndex = value;
						OnPropertyChanged(StringTable.Get(522403288));
					}
				}
			}

			public string Title
			{
				get
				{
					return title;
				}
				set
				{
					if (title != value)
					{
						title = value;
						OnPropertyChanged(StringTable.Get(522404362));
					}
				}
			}

			internal override void OnChanged(object value)
			{
			}
		}

		/// <summary>
		/// Static, so it holds the handle of whichever SessionHelper was constructed last and can
		/// be read without an instance.
		/// </summary>
		private static IntPtr windowHandle;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EventHandler<EventArgs> updateHandler;

		public SessionHelper()
		{
			InitializeComponent();
			// The separator appended here is the marker that UpdateTitleFromError later searches
			// for.
			Title = Title + StringTable.Get(522418364) + TitleSuffixProvider.GetSuffix();
			SetViewModel(new WizardViewModel());
			// Works only after SetViewModel, because GetViewModel casts DataContext.
			GetViewModel().CalbedexLogo = IconCache.GetImage(StringTable.Get(522403248));
			// EnsureHandle creates the native handle now, before the window is shown, so
			// GetWindowHandle returns it right after construction.
			SetWindowHandle(new WindowInteropHelper(this).EnsureHandle());
			// Skipped in the designer; the direct OnPageLoaded call sets the first button states
			// without waiting for a load event.
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				pageController.AddLoadedHandler(OnPageLoaded);
				pageController.AddSelectionChangedHandler(OnPageSelectionChanged);
				OnPageLoaded(null, null);
			}
			UpdateMenu();
		}

		public static IntPtr GetWindowHandle()
		{
			return windowHandle;
		}

		private static void SetWindowHandle(IntPtr handle)
		{
			windowHandle = handle;
		}

		public DrawingExportModel GetExportSettings()
		{
			return pageController.GetOptions();
		}

		public WizardViewModel GetViewModel()
		{
			return (WizardViewModel)base.DataContext;
		}

		public void SetViewModel(WizardViewModel viewModel)
		{
			base.DataContext = viewModel;
		}

		/// <summary>
		/// Adds without a lock: combines the handler with the current list and publishes it through
		/// CompareExchange, retrying if another thread replaced the field between the read and the
		/// swap.
		/// </summary>
		public void AddUpdateHandler(EventHandler<EventArgs> handler)
		{
			EventHandler<EventArgs> eventHandler = updateHandler;
			EventHandler<EventArgs> eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				EventHandler<EventArgs> value = (EventHandler<EventArgs>)global::System.Delegate.Combine(eventHandler2, handler);
				eventHandler = global::System.Threading.Interlocked.CompareExchange(ref updateHandler, value, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		/// <summary>
		/// Same retry loop as AddUpdateHandler; removing a handler that is not in the list leaves
		/// the list unchanged.
		/// </summary>
		public void RemoveUpdateHandler(EventHandler<EventArgs> handler)
		{
			EventHandler<EventArgs> eventHandler = updateHandler;
			EventHandler<EventArgs> eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				EventHandler<EventArgs> value = (EventHandler<EventArgs>)global::System.Delegate.Remove(eventHandler2, handler);
				eventHandler = global::System.Threading.Interlocked.CompareExchange(ref updateHandler, value, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		public void ReleaseSession(object sender, EventArgs e)
		{
			// The null-conditional call does nothing when there is no geometry page.
			pageController.GeometryPage?.Release();
		}

		public void UpdateTitleFromError(object sender, ExportPage.MessageEventArgs e)
		{
			// The separator added in the constructor must still be in Title, since LastIndexOf
			// returns -1 otherwise and Substring rejects a negative start.
			int num = Title.LastIndexOf(StringTable.Get(522418364), StringComparison.Ordinal);
			string text = Title.Substring(num).Trim();
			// The title changes only when the trailing text still equals one particular
			// string-table entry and differs from the message; Replace then swaps every occurrence
			// of that text in the title, not just the suffix.
			bool flag = text == e.Message || text != StringTable.Get(522403208);
			if (!flag)
			{
				Title = Title.Replace(text, e.Message);
			}
		}

		private void OnPageSelectionChanged(object sender, EventArgs e)
		{
			GetViewModel().MenuSelectedIndex = pageController.SelectedIndex;
			UpdateMenu();
		}

		/// <summary>
		/// Closing by any route, including the title bar, counts as cancel: the session is released
		/// and export is switched off before the base handler runs.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			ReleaseSession(null, null);
			GetExportSettings().IsExportEnabled = false;
			base.OnClosing(e);
		}

		private void OnPageLoaded(object sender, EventArgs e)
		{
			// Invoke runs RefreshButtons synchronously on the dispatcher's thread, which owns the
			// bound view model.
			Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(RefreshButtons), new object[0]);
		}

		internal void SetProjectInfo(Vector3D profileSettings)
		{
			GetExportSettings().ProfileSettings = profileSettings;
		}

		internal void SetSessionNames(string serverUrl, string projectGuid)
		{
			GetExportSettings().ServerUrl = serverUrl;
			GetExportSettings().ProjectGuid = projectGuid;
		}

		internal void SetModel(Model model)
		{
			GetExportSettings().TeklaModel = model;
			// The model's project GUID becomes SourcePath, and the drawing list is loaded in the
			// same call.
			GetExportSettings().SourcePath = model.GetProjectInfo().GUID;
			GetExportSettings().SetDrawings(DrawingMetadataService.GetDrawings());
		}

		internal void SetIsReady(bool isReadOnly)
		{
			GetExportSettings().IsReadOnly = isReadOnly;
		}

		/// <summary>
		/// Row i is painted from MenuSelectedIndex and Steps[i], so Steps needs at least as many
		/// entries as the list has items; with index 1 selected, row 1 is white on dark blue, a
		/// disabled row 2 is dark gray, and the others are black on transparent.
		/// </summary>
		private void UpdateMenu()
		{
			for (int num = 0; num < pageList.Items.Count; num++)
			{
				((Label)pageList.Items[num]).Foreground = new SolidColorBrush((GetViewModel().MenuSelectedIndex == num) ? Colors.White : (pageController.Steps[num].IsDisabled() ? Colors.DarkGray : Colors.Black));
				((Label)pageList.Items[num]).Background = new SolidColorBrush((GetViewModel().MenuSelectedIndex == num) ? Color.FromRgb(8, 36, 107) : Colors.Transparent);
			}
		}

		private void OnBackClick(object sender, RoutedEventArgs e)
		{
			// The current step is cancelled before moving back, and the menu index is then synced
			// by hand.
			pageController.CancelCurrentStep();
			pageController.GoBack();
			GetViewModel().MenuSelectedIndex = pageController.SelectedIndex;
			UpdateMenu();
		}

		private void OnNextClick(object sender, RoutedEventArgs e)
		{
			pageController.ExportCurrentStep();
		}

		private void OnExportClick(object sender, RoutedEventArgs e)
		{
			// Hide rather than Close keeps OnClosing from running, so IsExportEnabled stays true
			// and the caller can still read the settings.
			GetExportSettings().IsExportEnabled = true;
			ReleaseSession(null, null);
			Hide();
		}

		private void OnCancelClick(object sender, RoutedEventArgs e)
		{
			GetExportSettings().IsExportEnabled = false;
			ReleaseSession(null, null);
			Close();
		}

		/// <summary>
		/// Copies the controller's state into the view model; values that did not change raise no
		/// notifications.
		/// </summary>
		private void RefreshButtons()
		{
			GetViewModel().NextEnabled = pageController.NextEnabled;
			GetViewModel().PrevEnabled = pageController.PrevEnabled;
			GetViewModel().ExportEnabled = pageController.ExportEnabled;
			GetViewModel().CancelEnabled = pageController.CancelEnabled;
			GetViewModel().Title = pageController.Title;
		}
	}
}
