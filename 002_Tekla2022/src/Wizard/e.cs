/*
 * Configures the drawing-export step of a WPF wizard around an export view model stored as the
 * control's DataContext. Change events from the view model are passed on as ContentChanged.
 * ApplyOptions copies the current selection into the DrawingExportJob options. LoadViews fills the
 * view list on a thread-pool worker. Selection-change tracking starts in LoadViews and stops in
 * Unsubscribe.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Tekla.Structures.Dialog;
using Tekla.Structures.Dialog.UIControls;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using System.Threading;

namespace Wizard
{
	public sealed partial class ExportControl : UserControl, IUploadView, IPropertyNotifier
	{
		public event UploadCompletedHandler OptionsChanged;

		public event EventHandler ContentChanged;

		public ExportControl()
		{
			this.InitializeComponent();
			// In the designer no view model is created, so DataContext stays unset.
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				this.SetViewModel(new ExportControl.ExportViewModel());
				this.GetViewModel().AddChanged(new EventHandler(this.OnViewModelChanged));
			}
		}

		public ExportControl.ExportViewModel GetViewModel()
		{
			// The cast throws if DataContext holds any other type.
			return (ExportControl.ExportViewModel)base.DataContext;
		}

		public void SetViewModel(ExportControl.ExportViewModel that)
		{
			base.DataContext = that;
		}

		public DrawingExportJob Options
		{
			get
			{
				return this.GetViewModel().Options;
			}
			set
			{
				this.GetViewModel().Options = value;
			}
		}

		public string Title
		{
			get
			{
				return Messages.GetString(136306327);
			}
		}

		public bool NextEnabled
		{
			get
			{
				return this.GetViewModel().NextEnabled;
			}
		}

		public bool IsStepSkipped()
		{
			return !this.GetViewModel().Options.IncludeDrawings;
		}

		private void OnViewModelChanged(object sender, EventArgs e)
		{
			EventHandler eventHandler = this.ContentChanged;
			if (eventHandler != null)
			{
				eventHandler(sender, e);
			}
		}

		public void OnClosing()
		{
		}

		public void ApplyOptions()
		{
			// Nothing is written to the options unless OptionsChanged has a subscriber.
			if (this.OptionsChanged != null)
			{
				// IsActive is true only when an entry after the first is selected: index 0 gives
				// false, index 2 gives true.
				this.Options.IsActive = (this.GetViewModel().SelectedIndex > 0);
				this.Options.SelectedObjects = this.GetViewModel().ExportElements;
				DrawingExportJob options = this.GetViewModel().Options;
				// With no selected view, both SourceId and SourceName become null.
				int? sourceId = this.GetViewModel().selectedView?.Identifier.ID;
				options.SourceId = sourceId;
				DrawingExportJob options2 = this.GetViewModel().Options;
				Tekla.Structures.Model.UI.View selectedView = this.GetViewModel().selectedView;
				options2.SourceName = ((selectedView != null) ? selectedView.Name : null);
				this.OptionsChanged();
			}
		}

		public void LoadViews()
		{
			if (!this.GetViewModel().isSelectionRegistered)
			{
				this.GetViewModel().RegisterSelectionChange();
			}
			// The list is cleared before the background load begins.
			this.GetViewModel().List = null;
			// The control's Dispatcher is handed to the worker as its state argument.
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().LoadViewsAsync), base.Dispatcher);
		}

		public void RefreshViews()
		{
			this.GetViewModel().qvp(null);
		}

		public void Unsubscribe()
		{
			this.GetViewModel().UnregisterSelectionChange();
		}
	}
}
