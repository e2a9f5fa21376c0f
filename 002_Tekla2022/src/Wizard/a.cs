/*
 * Drives an export wizard's view-selection step, keeping the export job, the list of view groups
 * and the flags the page binds to. LoadViewsAsync runs on a worker thread with a Dispatcher as its
 * state. It keeps Next disabled while it finds the matching view and checks the model for
 * reference objects, then hands BuildItems to that dispatcher to fill List and LinkWarningVisible.
 * Selection changes come through one static Events instance shared by every view model. Handlers
 * subscribed with AddChanged are raised through asyncOperation whenever NextEnabled changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Tekla.Structures.Dialog;
using Tekla.Structures.Datatype;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace Wizard
{
	public sealed partial class ExportControl
	{
		public sealed partial class ExportViewModel : NotifyingBase, IPropertyNotifier
		{
			/// <summary>
			/// Must be set before LoadViewsAsync runs, which reads ActiveModel from it without a
			/// null check.
			/// </summary>
			public DrawingExportJob Options
			{
				get
				{
					return this.options;
				}
				set
				{
					this.options = value;
				}
			}

			/// <summary>
			/// Notification fires only when a different reference is assigned, so BuildItems always
			/// passes a new list.
			/// </summary>
			public ObservableList<ExportControl.ExportViewModel.ViewGroupItem> List
			{
				get
				{
					return this.list;
				}
				set
				{
					if (this.list == value)
					{
						return;
					}
					this.list = value;
					this.__ncf27cc8e46ab406457087d6a(Messages.GetString(136300928));
				}
			}

			/// <summary>
			/// Returns before touching any state unless state is a Dispatcher; the filter carries
			/// the values found here over to BuildItems.
			/// </summary>
			internal override void LoadViewsAsync(object state)
			{
				ExportControl.ExportViewModel.ViewFilter filter = new ExportControl.ExportViewModel.ViewFilter();
				filter.owner = this;
				Dispatcher dispatcher = state as Dispatcher;
				if (dispatcher == null)
				{
					return;
				}
				// Order matters: setting SelectedIndex to 1 re-enables Next, so Next is disabled
				// only after it, for the duration of the scan.
				this.SelectedIndex = 1;
				this.NextEnabled = false;
				IEnumerable<Tekla.Structures.Model.UI.View> views = PathHelper.jnw(this.Options.ActiveModel);
				nint windowHandle = PathHelper.jod();
				filter.viewName = Navigator.mio().miu(windowHandle);
				// Picks the first view whose name the window name ends with; for example, window
				// name "Model - 3d" matches view "3d". It is null when no views are returned or
				// none match.
				this.selectedView = ((views != null) ? views.FirstOrDefault(new Func<Tekla.Structures.Model.UI.View, bool>(filter.MatchesView)) : null);
				ModelObjectEnumerator.AutoFetch = false;
				// A size above zero means the model holds at least one reference model or
				// reference model object.
				filter.hasLinkWarning = (this.Options.ActiveModel.GetModelObjectSelector().GetAllObjectsWithType(new Type[]
				{
					typeof(ReferenceModelObject),
					typeof(ReferenceModel)
				}).GetSize() > 0);
				this.NextEnabled = true;
				ModelObjectEnumerator.AutoFetch = true;
				// Keeps the first dispatcher seen, so later calls never replace it.
				this.uiDispatcher = (this.uiDispatcher ?? dispatcher);
				base.__ncf0a596f5a75b2d794c7d9b7(dispatcher, new Action(filter.BuildItems));
			}

			/// <summary>
			/// Lock-free subscribe: if another thread changes the delegate between read and swap,
			/// CompareExchange returns a different value and the combine is retried.
			/// </summary>
			public void AddChanged(EventHandler eventHandler)
			{
				EventHandler eventHandler2 = this.changed;
				EventHandler eventHandler3;
				do
				{
					eventHandler3 = eventHandler2;
					EventHandler value = (EventHandler)Delegate.Combine(eventHandler3, eventHandler);
					eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref this.changed, value, eventHandler3);
				}
				while (eventHandler2 != eventHandler3);
			}

			/// <summary>
			/// Same retry loop as AddChanged; removing a handler that is not present leaves the
			/// delegate unchanged.
			/// </summary>
			public void RemoveChanged(EventHandler eventHandler)
			{
				EventHandler eventHandler2 = this.changed;
				EventHandler eventHandler3;
				do
				{
					eventHandler3 = eventHandler2;
					EventHandler value = (EventHandler)Delegate.Remove(eventHandler3, eventHandler);
					eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref this.changed, value, eventHandler3);
				}
				while (eventHandler2 != eventHandler3);
			}

			public void RegisterSelectionChange()
			{
				this.isSelectionRegistered = true;
				ExportControl.ExportViewModel.selectionEvents.SelectionChange += this.OnSelectionChanged;
				ExportControl.ExportViewModel.selectionEvents.Register();
			}

			public void UnregisterSelectionChange()
			{
				this.isSelectionRegistered = false;
				ExportControl.ExportViewModel.selectionEvents.SelectionChange -= this.OnSelectionChanged;
				ExportControl.ExportViewModel.selectionEvents.UnRegister();
			}

			/// <summary>
			/// uiDispatcher stays null until LoadViewsAsync has run at least once.
			/// </summary>
			public void OnSelectionChanged()
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.qvp), this.uiDispatcher);
				if ((IntPtr)Navigator.mid() != ModelState.psq())
				{
					Navigator.mio().miq(ModelState.psq());
				}
			}

			public bool LinkWarningVisible
			{
				get
				{
					return this.linkWarningVisible;
				}
				set
				{
					if (value == this.linkWarningVisible)
					{
						return;
					}
					this.linkWarningVisible = value;
					this.__ncf27cc8e46ab406457087d6a(Messages.GetString(136306371));
				}
			}

			public bool NoSelectedObjectsVisible
			{
				get
				{
					return this.noSelectedObjectsVisible;
				}
				set
				{
					if (this.noSelectedObjectsVisible == value)
					{
						return;
					}
					this.noSelectedObjectsVisible = value;
					this.__ncf27cc8e46ab406457087d6a(Messages.GetString(136306394));
				}
			}

			/// <summary>
			/// Indexes 0 and 1 turn Next back on; 2 and above leave NextEnabled as it is.
			/// </summary>
			public int SelectedIndex
			{
				get
				{
					return this.selectedIndex;
				}
				set
				{
					if (this.selectedIndex == value)
					{
						return;
					}
					this.selectedIndex = value;
					this.__ncf27cc8e46ab406457087d6a(Messages.GetString(136306427));
					if (this.selectedIndex >= 2)
					{
						return;
					}
					this.NextEnabled = true;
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
					this.__ncf27cc8e46ab406457087d6a(Messages.GetString(136301617));
					// Handlers run through the context captured when asyncOperation was created,
					// with null sender and args.
					this.asyncOperation.Post(delegate(object postState)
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

			public List<ModelObject> ExportElements
			{
				get
				{
					return this.exportElements;
				}
				set
				{
					this.exportElements = value;
				}
			}

			private static Events selectionEvents = new Events();

			/// <summary>
			/// Created when the view model is constructed, so it captures the synchronization
			/// context current at that moment.
			/// </summary>
			private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

			private ObservableList<ExportControl.ExportViewModel.ViewGroupItem> list;

			private bool nextEnabled;

			private bool linkWarningVisible;

			private bool noSelectedObjectsVisible;

			private int selectedIndex;

			private Dispatcher uiDispatcher;

			public bool isSelectionRegistered;

			private DrawingExportJob options;

			private List<ModelObject> exportElements;

			private EventHandler changed;

			public Tekla.Structures.Model.UI.View selectedView;

			/// <summary>
			/// Hands the results of the worker-thread scan in LoadViewsAsync to BuildItems, which
			/// runs on the dispatcher.
			/// </summary>
			internal sealed class ViewFilter
			{
				internal bool MatchesView(Tekla.Structures.Model.UI.View view)
				{
					return this.viewName.EndsWith(view.Name);
				}

				/// <summary>
				/// Always builds the same three groups, which start with a zero element count.
				/// </summary>
				internal void BuildItems()
				{
					List<ExportControl.ExportViewModel.ViewGroupItem> items = new List<ExportControl.ExportViewModel.ViewGroupItem>();
					items.Add(new ExportControl.ExportViewModel.ViewGroupItem { Name = Messages.GetString(136304998) });
					items.Add(new ExportControl.ExportViewModel.ViewGroupItem { Name = Messages.GetString(136305009) });
					items.Add(new ExportControl.ExportViewModel.ViewGroupItem { Name = Messages.GetString(136304911) });
					this.owner.List = new ObservableList<ExportControl.ExportViewModel.ViewGroupItem>(items);
					this.owner.LinkWarningVisible = this.hasLinkWarning;
				}

				public string viewName;

				public ExportControl.ExportViewModel owner;

				public bool hasLinkWarning;
			}

			public sealed class ViewGroupItem : NamedItem
			{
				/// <summary>
				/// Each change raises two notifications, because Name is derived from the count.
				/// </summary>
				public int ElementCount
				{
					get
					{
						return this.elementCount;
					}
					set
					{
						if (this.elementCount == value)
						{
							return;
						}
						this.elementCount = value;
						this.__ncf27cc8e46ab406457087d6a(Messages.GetString(136304920));
						this.__ncf27cc8e46ab406457087d6a(Messages.GetString(136204294));
					}
				}

				public override string Name
				{
					get
					{
						// For example, a count of 5 gives the name, then the first message string,
						// then "5", then the second message string; a count of zero or less gives
						// the bare name.
						if (this.elementCount > 0)
						{
							return this.name + Messages.GetString(136304949) + this.elementCount.ToString() + Messages.GetString(136304955);
						}
						return this.name;
					}
					set
					{
						this.name = value;
					}
				}

				private int elementCount;

				private string name;
			}
		}
	}
}
