/*
 * Drives a seven-page export wizard as a WPF user control. The view model's SelectedIndex is the
 * only record of the current page: changing it switches one visibility flag on and the rest off,
 * then fires the view model's changed handler, which the control passes on as its ready event.
 * GoNext hands control to the current step's Next. GoBack walks backwards past steps that ask to
 * be skipped and then calls OnReturned. MoveNext walks forwards the same way, raises the next
 * event and then calls Activate on the new step. All steps share one ExportOptions instance.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Markup;

namespace a
{
	public sealed partial class ExportWizard : UserControl, IComponentConnector
	{
		/// <summary>
		/// Subscribers are called by MoveNext after SelectedIndex has moved to the new step and
		/// before that step's Activate runs.
		/// </summary>
		private EventHandler nextHandler;

		/// <summary>
		/// Subscribers are called whenever the view model reports a change, so the host can re-read
		/// Title, PrevEnabled, NextEnabled and ExportEnabled.
		/// </summary>
		private EventHandler readyHandler;

		/// <summary>
		/// Pages in display order. Position i here must match case i in ViewModel.UpdateVisibility,
		/// because index i shows page i.
		/// </summary>
		internal IThingSelectionTask[] steps;

		/// <summary>
		/// One object shared by every step, so values written by one step can be read by later
		/// steps and by GetOptions.
		/// </summary>
		private ExportOptions options = new ExportOptions();

		public ExportWizard()
		{
			InitializeComponent();
			// In design mode the constructor returns early, so no view model is set and steps
			// stays null.
			if (DesignerProperties.GetIsInDesignMode(this))
			{
				return;
			}
			// This must run before anything reads SelectedIndex, since every wizard property goes
			// through GetViewModel. The ViewModel constructor already runs UpdateVisibility for
			// index 0, so the first page starts out visible.
			SetViewModel(new ExportWizard.ViewModel());
			this.steps = new IThingSelectionTask[]
			{
				this.buildingSelectionStep,
				this.agendaStep,
				this.geometrySelectionStep,
				this.drawingSelectionStep,
				this.levelMappingStep,
				this.documentPropertiesStep,
				this.confirmStartStep
			};
			EventHandler eventHandler = this.readyHandler;
			if (eventHandler != null)
			{
				eventHandler(null, null);
			}
			// From here on every SelectedIndex change that runs UpdateVisibility also raises the
			// ready event.
			this.GetViewModel().AddChangedHandler(new EventHandler(this.OnViewModelChanged));
			foreach (IThingSelectionTask step in this.steps)
			{
				step.Options = this.options;
			}
		}

		/// <summary>
		/// Uses a lock-free retry loop: it combines the handler with a snapshot and stores the
		/// result only if the field still holds that snapshot, otherwise it retries with the newer
		/// value. Concurrent adds and removes therefore cannot overwrite each other. The other Add
		/// and Remove methods use the same pattern.
		/// </summary>
		public void AddNextHandler(EventHandler handler)
		{
			EventHandler by = this.nextHandler;
			EventHandler eventHandler;
			do
			{
				eventHandler = by;
				EventHandler id = (EventHandler)Delegate.Combine(eventHandler, handler);
				by = Interlocked.CompareExchange<EventHandler>(ref this.nextHandler, id, eventHandler);
			}
			while (by != eventHandler);
		}

		/// <summary>
		/// Removing a handler that was never added leaves the list unchanged.
		/// </summary>
		public void RemoveNextHandler(EventHandler handler)
		{
			EventHandler by = this.nextHandler;
			EventHandler eventHandler;
			do
			{
				eventHandler = by;
				EventHandler id = (EventHandler)Delegate.Remove(eventHandler, handler);
				by = Interlocked.CompareExchange<EventHandler>(ref this.nextHandler, id, eventHandler);
			}
			while (by != eventHandler);
		}

		public void AddReadyHandler(EventHandler handler)
		{
			EventHandler by = this.readyHandler;
			EventHandler eventHandler;
			do
			{
				eventHandler = by;
				EventHandler id = (EventHandler)Delegate.Combine(eventHandler, handler);
				by = Interlocked.CompareExchange<EventHandler>(ref this.readyHandler, id, eventHandler);
			}
			while (by != eventHandler);
		}

		public void RemoveReadyHandler(EventHandler handler)
		{
			EventHandler by = this.readyHandler;
			EventHandler eventHandler;
			do
			{
				eventHandler = by;
				EventHandler id = (EventHandler)Delegate.Remove(eventHandler, handler);
				by = Interlocked.CompareExchange<EventHandler>(ref this.readyHandler, id, eventHandler);
			}
			while (by != eventHandler);
		}

		/// <summary>
		/// Reads and writes pass straight through to the view model. Writing a different value
		/// updates visibility and raises ready, while writing the same value does nothing.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return this.GetViewModel().SelectedIndex;
			}
			set
			{
				this.GetViewModel().SelectedIndex = value;
			}
		}

		public ExportWizard.ViewModel GetViewModel()
		{
			return (ExportWizard.ViewModel)base.DataContext;
		}

		public void SetViewModel(ExportWizard.ViewModel value)
		{
			base.DataContext = value;
		}

		/// <summary>
		/// Returns the shared instance itself, so changes the steps make later are still visible
		/// through it.
		/// </summary>
		public ExportOptions GetOptions()
		{
			return this.options;
		}

		public bool PrevEnabled
		{
			get
			{
				// False on the first page (0) and when no page is selected (-1).
				return this.SelectedIndex > 0;
			}
		}

		public bool NextEnabled
		{
			get
			{
				// The index check short-circuits before the array is indexed, so -1 gives false
				// without touching steps.
				return this.SelectedIndex >= 0 && this.steps[this.SelectedIndex].NextEnabled;
			}
		}

		public string Title
		{
			get
			{
				if (this.SelectedIndex >= 0)
				{
					return this.steps[this.SelectedIndex].Title;
				}
				// With no page selected the title is empty.
				return "";
			}
		}

		public bool ExportEnabled
		{
			get
			{
				// True only while the current step is a ConfirmStartStep, which is index 6 in
				// steps.
				return this.steps[this.SelectedIndex] is ConfirmStartStep;
			}
		}

		public bool CancelEnabled
		{
			get
			{
				return true;
			}
		}

		public void GoNext()
		{
			if (this.SelectedIndex >= 0)
			{
				// The step itself decides whether and how to advance.
				this.steps[this.SelectedIndex].Next();
			}
		}

		public void GoBack()
		{
			// Example: from index 4 the search starts at 3. If steps 3 and 2 both ask to be
			// skipped, it stops at 1. Index 0 is never tested for skipping, so going back from 0
			// or 1 always lands on 0.
			int num = Math.Max(0, this.SelectedIndex - 1);
			while (num > 0 && this.steps[num].ShouldSkip())
			{
				num--;
			}
			this.SelectedIndex = num;
			// OnReturned marks re-entry by going back, as opposed to Activate, which MoveNext uses
			// when moving forwards.
			this.steps[this.SelectedIndex].OnReturned();
		}

		public void ConfirmCurrentStep()
		{
			if (this.SelectedIndex >= 0)
			{
				this.steps[this.SelectedIndex].Confirm();
			}
		}

		private void OnViewModelChanged(object sender, object e)
		{
			this.RaiseReady(null, null);
		}

		private void MoveNext()
		{
			// The loop stops at the first later step that does not ask to be skipped. Example:
			// from 1, if steps 2 and 3 skip, it lands on 4.
			int num = this.SelectedIndex + 1;
			while (this.steps[num].ShouldSkip())
			{
				num++;
			}
			this.SelectedIndex = num;
			EventHandler eventHandler = this.nextHandler;
			if (eventHandler != null)
			{
				eventHandler(null, null);
			}
			if (this.SelectedIndex >= 0)
			{
				this.steps[this.SelectedIndex].Activate();
			}
		}

		private void RaiseReady(object sender, EventArgs e)
		{
			EventHandler eventHandler = this.readyHandler;
			if (eventHandler == null)
			{
				return;
			}
			eventHandler(null, null);
		}

		/// <summary>
		/// Holds the current page index and one visibility flag per page for the view to bind to.
		/// </summary>
		public sealed class ViewModel : BindableBase
		{
			public ViewModel()
			{
				this.UpdateVisibility();
			}

			private EventHandler changedHandler;

			public void AddChangedHandler(EventHandler handler)
			{
				EventHandler by = this.changedHandler;
				EventHandler eventHandler;
				do
				{
					eventHandler = by;
					EventHandler id = (EventHandler)Delegate.Combine(eventHandler, handler);
					by = Interlocked.CompareExchange<EventHandler>(ref this.changedHandler, id, eventHandler);
				}
				while (by != eventHandler);
			}

			public void RemoveChangedHandler(EventHandler handler)
			{
				EventHandler by = this.changedHandler;
				EventHandler eventHandler;
				do
				{
					eventHandler = by;
					EventHandler id = (EventHandler)Delegate.Remove(eventHandler, handler);
					by = Interlocked.CompareExchange<EventHandler>(ref this.changedHandler, id, eventHandler);
				}
				while (by != eventHandler);
			}

			/// <summary>
			/// Like the flags below, this raises PropertyChanged only on an actual change.
			/// UpdateVisibility does not touch it.
			/// </summary>
			public bool NextReady
			{
				get
				{
					return this.nextReady;
				}
				set
				{
					if (this.nextReady != value)
					{
						this.nextReady = value;
						base.RaisePropertyChanged("NextReady");
					}
				}
			}

			public bool BuildingSelectionVisible
			{
				get
				{
					return this.buildingSelectionVisible;
				}
				set
				{
					if (this.buildingSelectionVisible != value)
					{
						this.buildingSelectionVisible = value;
						base.RaisePropertyChanged("BuildingSelectionVisible");
					}
				}
			}

			public bool AgendaVisible
			{
				get
				{
					return this.agendaVisible;
				}
				set
				{
					if (this.agendaVisible != value)
					{
						this.agendaVisible = value;
						base.RaisePropertyChanged("AgendaVisible");
					}
				}
			}

			public bool GeometrySelectionVisible
			{
				get
				{
					return this.geometrySelectionVisible;
				}
				set
				{
					if (this.geometrySelectionVisible != value)
					{
						this.geometrySelectionVisible = value;
						base.RaisePropertyChanged("GeometrySelectionVisible");
					}
				}
			}

			public bool DrawingSelectionVisible
			{
				get
				{
					return this.drawingSelectionVisible;
				}
				set
				{
					if (this.drawingSelectionVisible != value)
					{
						this.drawingSelectionVisible = value;
						base.RaisePropertyChanged("DrawingSelectionVisible");
					}
				}
			}

			public bool LevelMappingVisible
			{
				get
				{
					return this.levelMappingVisible;
				}
				set
				{
					if (this.levelMappingVisible != value)
					{
						this.levelMappingVisible = value;
						base.RaisePropertyChanged("LevelMappingVisible");
					}
				}
			}

			public bool DocumentPropertiesVisible
			{
				get
				{
					return this.documentPropertiesVisible;
				}
				set
				{
					if (this.documentPropertiesVisible != value)
					{
						this.documentPropertiesVisible = value;
						base.RaisePropertyChanged("DocumentPropertiesVisible");
					}
				}
			}

			public bool ConfirmStartVisible
			{
				get
				{
					return this.confirmStartVisible;
				}
				set
				{
					if (this.confirmStartVisible != value)
					{
						this.confirmStartVisible = value;
						base.RaisePropertyChanged("ConfirmStartVisible");
					}
				}
			}

			/// <summary>
			/// Raises its own notification first, then recomputes the flags, and that recomputation
			/// fires changedHandler.
			/// </summary>
			public int SelectedIndex
			{
				get
				{
					return this.selectedIndex;
				}
				set
				{
					if (this.selectedIndex != value)
					{
						this.selectedIndex = value;
						base.RaisePropertyChanged("SelectedIndex");
						this.UpdateVisibility();
					}
				}
			}

			/// <summary>
			/// Clears all seven flags, then sets the one matching the index, so an index outside 0
			/// to 6, such as -1, leaves every page hidden. Each flag setter notifies only if its
			/// value actually changed. changedHandler fires on every call, including the one from
			/// the constructor, before anything can be attached.
			/// </summary>
			private void UpdateVisibility()
			{
				this.BuildingSelectionVisible = false;
				this.AgendaVisible = false;
				this.GeometrySelectionVisible = false;
				this.DrawingSelectionVisible = false;
				this.ConfirmStartVisible = false;
				this.LevelMappingVisible = false;
				this.DocumentPropertiesVisible = false;
				switch (this.SelectedIndex)
				{
				case 0:
					this.BuildingSelectionVisible = true;
					break;
				case 1:
					this.AgendaVisible = true;
					break;
				case 2:
					this.GeometrySelectionVisible = true;
					break;
				case 3:
					this.DrawingSelectionVisible = true;
					break;
				case 4:
					this.LevelMappingVisible = true;
					break;
				case 5:
					this.DocumentPropertiesVisible = true;
					break;
				case 6:
					this.ConfirmStartVisible = true;
					break;
				}
				EventHandler eventHandler = this.changedHandler;
				if (eventHandler == null)
				{
					return;
				}
				// The sender here is the view model, unlike the wizard's own events, which pass
				// null.
				eventHandler(this, null);
			}

			internal override void Activate(object value)
			{
			}

			private bool nextReady;

			private bool buildingSelectionVisible;

			private bool agendaVisible;

			private bool geometrySelectionVisible;

			private bool drawingSelectionVisible;

			private bool levelMappingVisible;

			private bool documentPropertiesVisible;

			private bool confirmStartVisible;

			private int selectedIndex;
		}
	}
}
