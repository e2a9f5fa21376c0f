/*
 * A WPF user control and its nested view model that list items under three TextBlocks, one each
 * for add, update and delete entries, built from the data held in the options object. The
 * constructor installs a fresh view model as the DataContext. __n718d265d3163558bcd5480d5 must run
 * after the XAML is loaded: it gives the view model the three TextBlocks, sets kvp(true) on the
 * options and queues the model's refresh on the thread pool with the control's Dispatcher. That
 * refresh hands FillSummary back with the Dispatcher, and FillSummary rebuilds the inlines of each
 * block. The Visible flags are true only while their block has inlines. Handler lists for clicks,
 * sync completion and two events are kept in fields and updated without locks.
 */
#pragma warning disable CS1591
namespace a
{
	using PluginCore.RPC;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Threading;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Threading;

	public sealed partial class dje_q4JBXWUXM2M2FK2TFL6DH2RHNAHH6K7699G89QV73TXRDQABXAZHV4SXZCMXDVC456C293CN6EX28UPMKQ9UL4PBX5L4J3R32CTH9AAQ_ejd : UserControl, aqa, IChangeNotifier
	{
		private RoutedEventHandler routedHandler;

		private wj callbackHandler;

		private wj invokeHandler;

		private EventHandler changedHandler;

		/// <summary>
		/// The view model is set before InitializeComponent, so the DataContext already holds the
		/// model when the XAML loads.
		/// </summary>
		public dje_q4JBXWUXM2M2FK2TFL6DH2RHNAHH6K7699G89QV73TXRDQABXAZHV4SXZCMXDVC456C293CN6EX28UPMKQ9UL4PBX5L4J3R32CTH9AAQ_ejd()
		{
			this.SetViewModel(new dje_q4JBXWUXM2M2FK2TFL6DH2RHNAHH6K7699G89QV73TXRDQABXAZHV4SXZCMXDVC456C293CN6EX28UPMKQ9UL4PBX5L4J3R32CTH9AAQ_ejd.ChangeSummaryModel());
			this.InitializeComponent();
		}

		public void __nfa59ef434c2654e651986a28()
		{
		}

		public void __n5033fb761ff68dbc00a86df7()
		{
		}

		public string Title => StringTable.GetString(659953533);

		[SpecialName]
		public bool __n598d346023ce6abdd0cf2d99()
		{
			return false;
		}

		public bool NextEnabled
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Forwards to the view model's Options, so the control and the model always share one
		/// options object.
		/// </summary>
		public dje_qGP3QV7TCBL83S4WWSFWKD8FHZV6283BKJ2DU38UQZ3KJZS4BFF8TTTUA4HXAPR4VTL42R8UPNKPWCTVZG9ANJH32RWBL3FVUAMBHL3Q_ejd Options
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

		/// <summary>
		/// Casts the DataContext directly; if something else replaces it with another type, this
		/// cast throws. A null DataContext returns null.
		/// </summary>
		public dje_q4JBXWUXM2M2FK2TFL6DH2RHNAHH6K7699G89QV73TXRDQABXAZHV4SXZCMXDVC456C293CN6EX28UPMKQ9UL4PBX5L4J3R32CTH9AAQ_ejd.ChangeSummaryModel GetViewModel()
		{
			return (dje_q4JBXWUXM2M2FK2TFL6DH2RHNAHH6K7699G89QV73TXRDQABXAZHV4SXZCMXDVC456C293CN6EX28UPMKQ9UL4PBX5L4J3R32CTH9AAQ_ejd.ChangeSummaryModel)this.DataContext;
		}

		public void SetViewModel(dje_q4JBXWUXM2M2FK2TFL6DH2RHNAHH6K7699G89QV73TXRDQABXAZHV4SXZCMXDVC456C293CN6EX28UPMKQ9UL4PBX5L4J3R32CTH9AAQ_ejd.ChangeSummaryModel x)
		{
			this.DataContext = (object)x;
		}

		/// <summary>
		/// Each add and remove below uses the same lock-free pattern. It reads the field, builds a
		/// combined or reduced delegate, and swaps it in only if the field still holds the value
		/// that was read. If another thread changed the field in between, the loop retries with the
		/// newer value, so no concurrent update is lost.
		/// </summary>
		public void AddClick(RoutedEventHandler x)
		{
			RoutedEventHandler routedEventHandler = this.routedHandler;
			while (true)
			{
				RoutedEventHandler routedEventHandler2 = routedEventHandler;
				RoutedEventHandler value = (RoutedEventHandler)Delegate.Combine(routedEventHandler2, x);
				routedEventHandler = Interlocked.CompareExchange<RoutedEventHandler>(ref this.routedHandler, value, routedEventHandler2);
				if ((object)routedEventHandler == routedEventHandler2)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Delegate.Remove drops the last matching entry; removing a handler that was never added
		/// leaves the list unchanged.
		/// </summary>
		public void RemoveClick(RoutedEventHandler x)
		{
			RoutedEventHandler routedEventHandler = this.routedHandler;
			while (true)
			{
				RoutedEventHandler routedEventHandler2 = routedEventHandler;
				RoutedEventHandler value = (RoutedEventHandler)Delegate.Remove(routedEventHandler2, x);
				routedEventHandler = Interlocked.CompareExchange<RoutedEventHandler>(ref this.routedHandler, value, routedEventHandler2);
				if ((object)routedEventHandler == routedEventHandler2)
				{
					break;
				}
			}
		}

		public void AddSyncCompleted(wj x)
		{
			wj wjVar = this.callbackHandler;
			while (true)
			{
				wj wjVar2 = wjVar;
				wj value = (wj)Delegate.Combine(wjVar2, x);
				wjVar = Interlocked.CompareExchange<wj>(ref this.callbackHandler, value, wjVar2);
				if ((object)wjVar == wjVar2)
				{
					break;
				}
			}
		}

		public void RemoveSyncCompleted(wj x)
		{
			wj wjVar = this.callbackHandler;
			while (true)
			{
				wj wjVar2 = wjVar;
				wj value = (wj)Delegate.Remove(wjVar2, x);
				wjVar = Interlocked.CompareExchange<wj>(ref this.callbackHandler, value, wjVar2);
				if ((object)wjVar == wjVar2)
				{
					break;
				}
			}
		}

		/// <summary>
		/// The TextBlocks are handed over before the work is queued because FillSummary clears all
		/// three unconditionally and would fail on a null block. The Dispatcher goes in as the work
		/// item's state, and the model casts it back.
		/// </summary>
		public void __n718d265d3163558bcd5480d5()
		{
			this.GetViewModel().AddTb = this.addTextBlock;
			this.GetViewModel().DeleteTb = this.deleteTextBlock;
			this.GetViewModel().UpdateTb = this.updateTextBlock;
			this.Options.kvp(true);
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().__n718d265d3163558bcd5480d5), this.Dispatcher);
		}

		/// <summary>
		/// Copies the field into a local before the null check, so a handler removed on another
		/// thread between check and call cannot cause a null invocation.
		/// </summary>
		private void CloseCore(object x, RoutedEventArgs y)
		{
			dje_q4JBXWUXM2M2FK2TFL6DH2RHNAHH6K7699G89QV73TXRDQABXAZHV4SXZCMXDVC456C293CN6EX28UPMKQ9UL4PBX5L4J3R32CTH9AAQ_ejd @this = this;
			RoutedEventHandler routedEventHandler = @this.routedHandler;
			if (routedEventHandler != null)
			{
				object sender = x;
				routedEventHandler(sender, y);
			}
		}

		private void Close_Click(object x, RoutedEventArgs y)
		{
			this.__nf6842e12bb8fa3d2c3ac7042();
		}

		/// <summary>
		/// An indeterminate (null) IsChecked is treated as true; otherwise the checkbox value goes
		/// straight to kvp. Nothing happens while no options object is attached.
		/// </summary>
		private void OnOptionChecked(object x, RoutedEventArgs y)
		{
			CheckBox checkBox = (x as CheckBox);
			if (this.Options == null)
			{
				return;
			}
			bool? isChecked;
			if (!(isChecked = checkBox.IsChecked).HasValue)
			{
				this.Options.kvp(true);
				return;
			}
			dje_qGP3QV7TCBL83S4WWSFWKD8FHZV6283BKJ2DU38UQZ3KJZS4BFF8TTTUA4HXAPR4VTL42R8UPNKPWCTVZG9ANJH32RWBL3FVUAMBHL3Q_ejd options = this.Options;
			isChecked = checkBox.IsChecked;
			options.kvp(isChecked.Value);
		}

		public event wj dje_qMT76L4TJKQJERCMUF2TMVY238X_ejd
		{
			add
			{
				wj wjVar = this.invokeHandler;
				while (true)
				{
					wj wjVar2 = wjVar;
					wj value2 = (wj)Delegate.Combine(wjVar2, value);
					wjVar = Interlocked.CompareExchange<wj>(ref this.invokeHandler, value2, wjVar2);
					if ((object)wjVar == wjVar2)
					{
						break;
					}
				}
			}
			remove
			{
				wj wjVar = this.invokeHandler;
				while (true)
				{
					wj wjVar2 = wjVar;
					wj value2 = (wj)Delegate.Remove(wjVar2, value);
					wjVar = Interlocked.CompareExchange<wj>(ref this.invokeHandler, value2, wjVar2);
					if ((object)wjVar == wjVar2)
					{
						break;
					}
				}
			}
		}

		public event EventHandler dje_qWDV522RTNPQMGHBFUQN47Y7AF2_ejd
		{
			add
			{
				EventHandler eventHandler = this.changedHandler;
				while (true)
				{
					EventHandler eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
					eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.changedHandler, value2, eventHandler2);
					if ((object)eventHandler == eventHandler2)
					{
						break;
					}
				}
			}
			remove
			{
				EventHandler eventHandler = this.changedHandler;
				while (true)
				{
					EventHandler eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
					eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.changedHandler, value2, eventHandler2);
					if ((object)eventHandler == eventHandler2)
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Raises the event backed by invokeHandler with no arguments; Close_Click reaches it
		/// through this method.
		/// </summary>
		public void __nf6842e12bb8fa3d2c3ac7042()
		{
			dje_q4JBXWUXM2M2FK2TFL6DH2RHNAHH6K7699G89QV73TXRDQABXAZHV4SXZCMXDVC456C293CN6EX28UPMKQ9UL4PBX5L4J3R32CTH9AAQ_ejd @this = this;
			wj wjVar = @this.invokeHandler;
			if (wjVar != null)
			{
				wjVar();
			}
		}

		/// <summary>
		/// Holds the three TextBlocks and the options object, fills the blocks from the options,
		/// and derives the Visible flags from how many inlines each block holds.
		/// </summary>
		public sealed class ChangeSummaryModel : acg, IChangeNotifier
		{
			private TextBlock addTb;

			private TextBlock updateTb;

			private TextBlock deleteTb;

			private dje_qGP3QV7TCBL83S4WWSFWKD8FHZV6283BKJ2DU38UQZ3KJZS4BFF8TTTUA4HXAPR4VTL42R8UPNKPWCTVZG9ANJH32RWBL3FVUAMBHL3Q_ejd options;

			/// <summary>
			/// A block that is unset or empty is reported as not visible, so an empty section stays
			/// hidden.
			/// </summary>
			public bool UpdateVisible
			{
				get
				{
					if (this.UpdateTb != null)
					{
						return this.UpdateTb.Inlines.Count > 0;
					}
					return false;
				}
			}

			public bool DeleteVisible
			{
				get
				{
					if (this.DeleteTb != null)
					{
						return this.DeleteTb.Inlines.Count > 0;
					}
					return false;
				}
			}

			public bool AddVisible
			{
				get
				{
					if (this.AddTb != null)
					{
						return this.AddTb.Inlines.Count > 0;
					}
					return false;
				}
			}

			/// <summary>
			/// Each TextBlock setter passes two names to the base helper only when the reference
			/// actually changes. Assigning the same block again does nothing.
			/// </summary>
			public TextBlock AddTb
			{
				get
				{
					return this.addTb;
				}
				set
				{
					if (this.addTb != value)
					{
						this.addTb = value;
						this.__n49e5de07f6be8ee481a0a422(StringTable.GetString(659953173));
						this.__n49e5de07f6be8ee481a0a422(StringTable.GetString(659953153));
					}
				}
			}

			public TextBlock UpdateTb
			{
				get
				{
					return this.updateTb;
				}
				set
				{
					if (this.updateTb != value)
					{
						this.updateTb = value;
						this.__n49e5de07f6be8ee481a0a422(StringTable.GetString(659953394));
						this.__n49e5de07f6be8ee481a0a422(StringTable.GetString(659953377));
					}
				}
			}

			public TextBlock DeleteTb
			{
				get
				{
					return this.deleteTb;
				}
				set
				{
					if (this.deleteTb != value)
					{
						this.deleteTb = value;
						this.__n49e5de07f6be8ee481a0a422(StringTable.GetString(659953365));
						this.__n49e5de07f6be8ee481a0a422(StringTable.GetString(659953348));
					}
				}
			}

			public dje_qGP3QV7TCBL83S4WWSFWKD8FHZV6283BKJ2DU38UQZ3KJZS4BFF8TTTUA4HXAPR4VTL42R8UPNKPWCTVZG9ANJH32RWBL3FVUAMBHL3Q_ejd Options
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
			/// Runs on a pool thread. FillSummary edits WPF TextBlocks, which only their owning
			/// thread may touch, so it is passed together with the Dispatcher rather than called
			/// here. Afterwards the same base helper the setters use gets six names, one of them
			/// DeleteVisible, whose value depends on the inlines FillSummary writes.
			/// </summary>
			internal sealed override void __n718d265d3163558bcd5480d5(object x)
			{
				this.__ndd64de8cfb67bb475764d6c8((Dispatcher)x, (Action)FillSummary);
				this.__n49e5de07f6be8ee481a0a422(StringTable.GetString(659953153));
				this.__n49e5de07f6be8ee481a0a422(StringTable.GetString(659953348));
				this.__n49e5de07f6be8ee481a0a422(StringTable.GetString(659953377));
				this.__n49e5de07f6be8ee481a0a422(StringTable.GetString(659953173));
				this.__n49e5de07f6be8ee481a0a422(StringTable.GetString(659953394));
				this.__n49e5de07f6be8ee481a0a422(nameof(DeleteVisible));
			}

			/// <summary>
			/// Adds the text as a plain or bold Run and, by default, a LineBreak after it. Headings
			/// call this with bold set, and the lists that follow them use the defaults.
			/// </summary>
			private void AppendText(TextBlock textBlock, string text, bool lineBreak = true, bool bold = false)
			{
				if (bold)
				{
					textBlock.Inlines.Add((Inline)new Bold((Inline)new Run(text)));
				}
				else
				{
					textBlock.Inlines.Add((Inline)new Run(text));
				}
				if (lineBreak)
				{
					textBlock.Inlines.Add((Inline)new LineBreak());
				}
			}

			/// <summary>
			/// Every section is cleared first, so repeated refreshes never stack old lines.
			/// </summary>
			private void FillSummary()
			{
				this.AddTb.Inlines.Clear();
				this.UpdateTb.Inlines.Clear();
				this.DeleteTb.Inlines.Clear();
				// The lookup table is built only when kuf is set, has a box page and kug has at
				// least one file. Otherwise it stays empty and every ContainsKey check below
				// fails.
				bool box = Options.kuf != null && Options.kuf.HasBoxPage && Enumerable.Any(Options.kug);
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				if (box)
				{
					// Maps each file's ExternalID to its path joined with its name. ToDictionary
					// throws if two files share an ExternalID.
					dictionary = Enumerable.ToDictionary(Options.kug, (PririLorFile x) => x.ExternalID, (PririLorFile x) => x.Path + StringTable.GetString(659958782) + x.Name);
				}
				string path;
				// Whether path is null decides the section. When kts has a value, the heading and
				// name go under update if path exists and under add if not. Without kts, a
				// non-null path produces a delete heading instead.
				if (Options.ktq)
				{
					path = g.atd(Options);
					// text2 stays empty unless the table has an entry under the empty-string key;
					// in that case it is a prefix followed by that entry's file path.
					string text2 = (!(box && dictionary.ContainsKey(""))) ? "" : (StringTable.GetString(659953336) + dictionary[""]);
					if (Options.kts.HasValue)
					{
						string text3 = bf.bce(Options.ktl, Options.kts)?.Name;
						AppendText(path != null ? this.UpdateTb : this.AddTb, StringTable.GetString(659953317), lineBreak: true, bold: true);
						AppendText(path != null ? this.UpdateTb : this.AddTb, text3 + text2);
					}
					else if (path != null)
					{
						AppendText(this.DeleteTb, StringTable.GetString(659953327), lineBreak: true, bold: true);
						if (text2 != null)
						{
							AppendText(this.DeleteTb, text2);
						}
					}
				}
				// Only kua items whose kwd is null are listed; each kwe is followed by a separator
				// before the joined text goes under the add heading.
				StringBuilder stringBuilder = new StringBuilder();
				foreach (dje_qGP3QV7TCBL83S4WWSFWKD8FHZV6283BKJ2DU38UQZ3KJZS4BFF8TTTUA4HXAPR4VTL42R8UPNKPWCTVZG9ANJH32RWBL3FVUAMBHL3Q_ejd.arj item in Options.kua)
				{
					if (item.kwd == null)
					{
						stringBuilder.Append(item.kwe + StringTable.GetString(659962393));
					}
				}
				if (stringBuilder.Length > 0)
				{
					AppendText(this.AddTb, StringTable.GetString(659953304), lineBreak: true, bold: true);
					// Trims the last two characters of the joined text before showing it. The same
					// trim is used for each list below.
					AppendText(this.AddTb, stringBuilder.ToString(0, stringBuilder.Length - 2));
				}
				// One heading text is shared by the add, update and delete lists; each list is
				// shown only if at least one item reached it.
				string text4 = StringTable.GetString(659953286);
				StringBuilder stringBuilder2 = new StringBuilder();
				StringBuilder stringBuilder3 = new StringBuilder();
				StringBuilder stringBuilder4 = new StringBuilder();
				foreach (dje_qGP3QV7TCBL83S4WWSFWKD8FHZV6283BKJ2DU38UQZ3KJZS4BFF8TTTUA4HXAPR4VTL42R8UPNKPWCTVZG9ANJH32RWBL3FVUAMBHL3Q_ejd.dje_qTT5JFTCFA2RKDQMERM47AB4WK3E2Q5FB4M8Q4PXLCFAUCMM9SFYQ_ejd item2 in Options.ktx)
				{
					// With a table hit on kwq, the entry reads name, prefix, file path and a
					// closing suffix; otherwise it is the name and the plain separator. Both forms
					// end with appended text that the trim then shortens.
					string text5 = (!(box && dictionary.ContainsKey(item2.kwq))) ? (item2.Name + StringTable.GetString(659962393)) : (item2.Name + StringTable.GetString(659953336) + dictionary[item2.kwq] + StringTable.GetString(659953524));
					// The switch has no default, so an item whose kwn is none of New, Update or
					// Delete appears in no section.
					switch (item2.kwn)
					{
					case dje_qGP3QV7TCBL83S4WWSFWKD8FHZV6283BKJ2DU38UQZ3KJZS4BFF8TTTUA4HXAPR4VTL42R8UPNKPWCTVZG9ANJH32RWBL3FVUAMBHL3Q_ejd.dje_qTT5JFTCFA2RKDQMERM47AB4WK3E2Q5FB4M8Q4PXLCFAUCMM9SFYQ_ejd.dje_q59X3E6WJKWEPYM2D3W9VQ85LCV2EX4XURYZSMQ4SXWMW68VLSLXQ_ejd.New:
						stringBuilder2.Append(text5);
						break;
					case dje_qGP3QV7TCBL83S4WWSFWKD8FHZV6283BKJ2DU38UQZ3KJZS4BFF8TTTUA4HXAPR4VTL42R8UPNKPWCTVZG9ANJH32RWBL3FVUAMBHL3Q_ejd.dje_qTT5JFTCFA2RKDQMERM47AB4WK3E2Q5FB4M8Q4PXLCFAUCMM9SFYQ_ejd.dje_q59X3E6WJKWEPYM2D3W9VQ85LCV2EX4XURYZSMQ4SXWMW68VLSLXQ_ejd.Update:
						stringBuilder3.Append(text5);
						break;
					case dje_qGP3QV7TCBL83S4WWSFWKD8FHZV6283BKJ2DU38UQZ3KJZS4BFF8TTTUA4HXAPR4VTL42R8UPNKPWCTVZG9ANJH32RWBL3FVUAMBHL3Q_ejd.dje_qTT5JFTCFA2RKDQMERM47AB4WK3E2Q5FB4M8Q4PXLCFAUCMM9SFYQ_ejd.dje_q59X3E6WJKWEPYM2D3W9VQ85LCV2EX4XURYZSMQ4SXWMW68VLSLXQ_ejd.Delete:
						stringBuilder4.Append(text5);
						break;
					}
				}
				if (stringBuilder2.Length > 0)
				{
					AppendText(this.AddTb, text4, lineBreak: true, bold: true);
					AppendText(this.AddTb, stringBuilder2.ToString(0, stringBuilder2.Length - 2));
				}
				if (stringBuilder3.Length > 0)
				{
					AppendText(this.UpdateTb, text4, lineBreak: true, bold: true);
					AppendText(this.UpdateTb, stringBuilder3.ToString(0, stringBuilder3.Length - 2));
				}
				if (stringBuilder4.Length > 0)
				{
					AppendText(this.DeleteTb, text4, lineBreak: true, bold: true);
					AppendText(this.DeleteTb, stringBuilder4.ToString(0, stringBuilder4.Length - 2));
				}
			}
		}
	}
}
#pragma warning restore CS1591
