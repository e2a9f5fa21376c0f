/*
 * A WPF control for an export step whose nested view model loads a list of three export scopes on
 * a worker thread, follows the model's selection and keeps a NextEnabled flag. The view model
 * relays NextEnabled changes through its own handler list, and the control passes them on through
 * its second event. The activation method starts selection tracking once, clears List and queues
 * the background load with the control's Dispatcher, and OnDeactivated stops tracking. On export,
 * the chosen scope, elements and view are copied into Options before exportRequested is raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;
using View = Tekla.Structures.Model.UI.View;

namespace a
{
	public sealed partial class dje_qBVG24469F4888KR9ATEFMTUFEKDPC2ANVNQ6PFF8BK3CBW48YLRJ4QKN6UUWZUBHZ49DK579KTXT2TJZ2D8S466P7BGWDFDQYSAGYLQ_ejd : UserControl, aoe, auo
	{
		public sealed partial class ExportViewModel : bjh, auo
		{
			/// <summary>
			/// One entry in the scope list. Name shows the element count when it is positive: with
			/// a count of 3 it returns name, a separator, "3" and a closing string.
			/// </summary>
			public sealed class ExportItem : aak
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
						// Two change notifications are raised only when the count actually
						// changes, so setting the same value twice notifies once.
						if (elementCount != value)
						{
							elementCount = value;
							__n4e27afe3371791e03091befd(StringTable.GetString(-822508076));
							__n4e27afe3371791e03091befd(StringTable.GetString(-822604633));
						}
					}
				}

				public override string Name
				{
					get
					{
						// A count of zero or below shows the bare name.
						if (elementCount > 0)
						{
							return name + StringTable.GetString(-822508125) + elementCount.ToString() + StringTable.GetString(-822508119);
						}
						return name;
					}
					set
					{
						name = value;
					}
				}
			}

			private ju<ExportItem> list;

			/// <summary>
			/// Created when the view model is constructed, so it captures the synchronization
			/// context of that thread, which is the control's constructor thread; Post later runs
			/// work there.
			/// </summary>
			private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

			private bool nextEnabled;

			private bool linkWarningVisible;

			private bool noSelectedObjectsVisible;

			private int selectedIndex;

			private Dispatcher dispatcher;

			public bool SelectionTracking;

			/// <summary>
			/// Static, so every view model instance shares one Events object and the same
			/// Register/UnRegister state.
			/// </summary>
			private static Tekla.Structures.Model.Events modelEvents = new Tekla.Structures.Model.Events();

			private Tekla.Structures.Model.Events.SelectionChangeDelegate selectionHandler;

			private dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd options;

			private List<Tekla.Structures.Model.ModelObject> exportElements;

			private EventHandler nextEnabledChanged;

			public View SelectedView;

			public dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd Options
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

			public ju<ExportItem> List
			{
				get
				{
					return list;
				}
				set
				{
					if (list != value)
					{
						list = value;
						__n4e27afe3371791e03091befd(StringTable.GetString(-822504068));
					}
				}
			}

			public List<Tekla.Structures.Model.ModelObject> ExportElements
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

			/// <summary>
			/// Lock-free subscribe: the compare-exchange retries whenever another thread replaced
			/// the delegate between the read and the swap.
			/// </summary>
			public void AddNextEnabledHandler(EventHandler handler)
			{
				EventHandler eventHandler = nextEnabledChanged;
				EventHandler comparand;
				do
				{
					comparand = eventHandler;
					EventHandler value = (EventHandler)Delegate.Combine(comparand, handler);
					eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, value, comparand);
				}
				while (eventHandler != comparand);
			}

			public void RemoveNextEnabledHandler(EventHandler handler)
			{
				EventHandler eventHandler = nextEnabledChanged;
				EventHandler comparand;
				do
				{
					comparand = eventHandler;
					EventHandler value = (EventHandler)Delegate.Remove(comparand, handler);
					eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, value, comparand);
				}
				while (eventHandler != comparand);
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
						__n4e27afe3371791e03091befd(StringTable.GetString(-822508111));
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
					if (noSelectedObjectsVisible != value)
					{
						noSelectedObjectsVisible = value;
						__n4e27afe3371791e03091befd(StringTable.GetString(-822508138));
					}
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
					if (selectedIndex != value)
					{
						selectedIndex = value;
						__n4e27afe3371791e03091befd(StringTable.GetString(-822508951));
						// Index 0 or 1 forces NextEnabled on; index 2 or higher leaves it as it
						// was.
						if (selectedIndex < 2)
						{
							NextEnabled = true;
						}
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
						__n4e27afe3371791e03091befd(StringTable.GetString(-822505297));
						// Subscribers are notified through the captured context after the setter
						// returns, with null sender and args, so a worker-thread change does not
						// call handlers directly.
						asyncOperation.Post(delegate
						{
							nextEnabledChanged?.Invoke(null, null);
						}, null);
					}
				}
			}

			/// <summary>
			/// Background loader queued on the thread pool; it does nothing unless the state is a
			/// Dispatcher. Setting SelectedIndex to 1 may turn NextEnabled on, so it is turned off
			/// right after while the model is queried.
			/// </summary>
			internal override void __nee1c956a0b1dda5ba8426868(object state)
			{
				Dispatcher uiDispatcher = state as Dispatcher;
				if (uiDispatcher != null)
				{
					SelectedIndex = 1;
					NextEnabled = false;
					IEnumerable<View> source = ajd.jdg(Options.qyr);
					string fileName = sn.fjg().fjm(ajd.jdn());
					// Picks the first view whose Name ends fileName, or null when there are no
					// views or none match.
					SelectedView = source?.FirstOrDefault((View view) => fileName.EndsWith(view.Name));
					// AutoFetch is off only around the reference-object count and is restored
					// afterwards.
					Tekla.Structures.Model.ModelObjectEnumerator.AutoFetch = false;
					bool hasReferenceModels = Options.qyr.GetModelObjectSelector().GetAllObjectsWithType(new Type[] { typeof(Tekla.Structures.Model.ReferenceModelObject), typeof(Tekla.Structures.Model.ReferenceModel) }).GetSize() > 0;
					NextEnabled = true;
					Tekla.Structures.Model.ModelObjectEnumerator.AutoFetch = true;
					// Only the first non-null dispatcher is kept; later loads reuse it for
					// selection updates.
					dispatcher = dispatcher ?? uiDispatcher;
					// List and the warning flag are handed to a base helper together with the UI
					// dispatcher instead of being set from this worker thread.
					base.__n6ec25ae134af501d2db1c6ac(uiDispatcher, new Action(delegate
					{
						List = new ju<ExportItem>(new List<ExportItem>
						{
							new ExportItem
							{
								Name = StringTable.GetString(-822508270)
							},
							new ExportItem
							{
								Name = StringTable.GetString(-822508049)
							},
							new ExportItem
							{
								Name = StringTable.GetString(-822508035)
							}
						});
						LinkWarningVisible = hasReferenceModels;
					}));
				}
			}

			/// <summary>
			/// Each selection change queues UpdateSelection with the stored dispatcher, which stays
			/// null until a load has run. When sn.fiv() differs from pru(), pru() is passed to
			/// sn.fjg().fji.
			/// </summary>
			public void StartTracking()
			{
				SelectionTracking = true;
				// The handler is kept in a field so that StopTracking can remove the same
				// delegate.
				modelEvents.SelectionChange += selectionHandler = delegate
				{
					ThreadPool.QueueUserWorkItem(UpdateSelection, dispatcher);
					if (sn.fiv() != dje_q555MZ5NA7NKNRF547DGP5Q5UBP8F2RMJBUYLWKPGUVBEWHQPVV28UYR78SUE2QLHNETHBM2RXXJ4XGBZC6BE4DSQ83FRWAW2EYZ9VSQ_ejd.pru())
					{
						sn.fjg().fji(dje_q555MZ5NA7NKNRF547DGP5Q5UBP8F2RMJBUYLWKPGUVBEWHQPVV28UYR78SUE2QLHNETHBM2RXXJ4XGBZC6BE4DSQ83FRWAW2EYZ9VSQ_ejd.pru());
					}
				};
				modelEvents.Register();
			}

			/// <summary>
			/// Must follow StartTracking; it removes the stored handler and unregisters the shared
			/// events.
			/// </summary>
			public void StopTracking()
			{
				SelectionTracking = false;
				modelEvents.SelectionChange -= selectionHandler;
				modelEvents.UnRegister();
			}
		}

		private axt exportRequested;

		/// <summary>
		/// The control's own handler list, separate from the view model's; OnNextEnabledChanged
		/// forwards into it.
		/// </summary>
		private EventHandler nextEnabledChanged;

		/// <summary>
		/// Uses the same compare-exchange retry loop as the view model's handler methods.
		/// </summary>
		public event axt dje_qCKDLZV4UA7H3ZSY7ZNRW4BW5AW_ejd
		{
			add
			{
				axt axt = exportRequested;
				axt axt2;
				do
				{
					axt2 = axt;
					axt v = (axt)System.Delegate.Combine(axt2, value);
					axt = Interlocked.CompareExchange(ref exportRequested, v, axt2);
				}
				while (axt != axt2);
			}
			remove
			{
				axt axt = exportRequested;
				axt axt2;
				do
				{
					axt2 = axt;
					axt v = (axt)System.Delegate.Remove(axt2, value);
					axt = Interlocked.CompareExchange(ref exportRequested, v, axt2);
				}
				while (axt != axt2);
			}
		}

		public event EventHandler dje_qFWQLD3A4FY8WA7FM4CAKLT9WFX_ejd
		{
			add
			{
				EventHandler eventHandler = nextEnabledChanged;
				EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)System.Delegate.Combine(eventHandler2, value);
					eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
			remove
			{
				EventHandler eventHandler = nextEnabledChanged;
				EventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)System.Delegate.Remove(eventHandler2, value);
					eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, value2, eventHandler2);
				}
				while (eventHandler != eventHandler2);
			}
		}

		/// <summary>
		/// Casts DataContext, so it returns null in design mode, where the constructor sets no view
		/// model.
		/// </summary>
		public ExportViewModel GetViewModel()
		{
			return (ExportViewModel)base.DataContext;
		}

		public void SetViewModel(ExportViewModel viewModel)
		{
			base.DataContext = viewModel;
		}

		public dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd Options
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

		public string Title => StringTable.GetString(-822508987);

		public bool NextEnabled => GetViewModel().NextEnabled;

		[System.Runtime.CompilerServices.SpecialName]
		public bool __n2c32810a4bafe4704005a507()
		{
			// Returns the negation of Options.qyw.
			return !GetViewModel().Options.qyw;
		}

		private void OnNextEnabledChanged(object sender, EventArgs e)
		{
			this.nextEnabledChanged?.Invoke(sender, e);
		}

		public void __nd46956cb6753db69754519aa()
		{
		}

		/// <summary>
		/// Nothing is copied unless someone subscribed. qyx is true for scope index 1 or 2 and
		/// false for 0; qyy and qyz stay null when no view was matched.
		/// </summary>
		public void __nd43b55111f5ae0f8e6ed0e29()
		{
			if (this.exportRequested != null)
			{
				Options.qyx = GetViewModel().SelectedIndex > 0;
				Options.qza = GetViewModel().ExportElements;
				Options.qyy = GetViewModel().SelectedView?.Identifier.ID;
				dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd options = GetViewModel().Options;
				Tekla.Structures.Model.UI.View selectedView = GetViewModel().SelectedView;
				options.qyz = selectedView?.Name;
				exportRequested();
			}
		}

		/// <summary>
		/// Starts tracking only if it is not already on, so repeated calls do not subscribe twice.
		/// Clearing List before the worker rebuilds it leaves it null until the load completes.
		/// </summary>
		public void __nee1c956a0b1dda5ba8426868()
		{
			if (!GetViewModel().SelectionTracking)
			{
				GetViewModel().StartTracking();
			}
			GetViewModel().List = null;
			ThreadPool.QueueUserWorkItem(GetViewModel().__nee1c956a0b1dda5ba8426868, Dispatcher);
		}

		/// <summary>
		/// Runs UpdateSelection on the calling thread with null state instead of queueing it.
		/// </summary>
		public void __n36d46b6bcacd023fa14643bd()
		{
			GetViewModel().UpdateSelection(null);
		}

		public void OnDeactivated()
		{
			GetViewModel().StopTracking();
		}

		/// <summary>
		/// Selection work goes to the thread pool with the control's Dispatcher as state.
		/// </summary>
		private void OnExportScopeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ThreadPool.QueueUserWorkItem(GetViewModel().UpdateSelection, Dispatcher);
		}

		/// <summary>
		/// Outside design mode, the view model is created here on the constructor thread, which
		/// fixes its AsyncOperation context. The relay handler is then attached.
		/// </summary>
		public dje_qBVG24469F4888KR9ATEFMTUFEKDPC2ANVNQ6PFF8BK3CBW48YLRJ4QKN6UUWZUBHZ49DK579KTXT2TJZ2D8S466P7BGWDFDQYSAGYLQ_ejd()
		{
			InitializeComponent();
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				SetViewModel(new ExportViewModel());
				GetViewModel().AddNextEnabledHandler(OnNextEnabledChanged);
			}
		}
	}
}
