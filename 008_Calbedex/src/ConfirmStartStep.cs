/*
 * A wizard step that shows a read-only summary of what an export will add, update or delete. Load
 * hands the control's three TextBlocks to the nested StepViewModel, marks the options dirty and
 * queues the view model's Load on the thread pool with the control's Dispatcher. That Load runs
 * BuildSummary through the Dispatcher, which fills the TextBlocks with bold headers and item
 * lists, then raises change notifications. Each section's visibility property reports true only
 * once its TextBlock holds inlines.
 */
using PluginCore.RPC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
namespace App.ExportWizard
{
	public sealed partial class ConfirmStartStep : UserControl, IExportView, IViewModel
	{
		public ConfirmStartStep()
		{
			// The DataContext is set before InitializeComponent so bindings created while the XAML
			// loads resolve against this StepViewModel.
			this.SetViewModel(new StepViewModel());
			this.InitializeComponent();
		}

		public void Enter()
		{
		}

		public void Leave()
		{
		}

		public string Title
		{
			get
			{
				return StringTable.Get(522404456);
			}
		}

		public bool BackEnabled
		{
			get
			{
				// Both navigation flags are fixed at false, so Back and Next stay disabled on this
				// step.
				return false;
			}
		}

		public bool NextEnabled
		{
			get
			{
				return false;
			}
		}

		public DrawingExportModel Options
		{
			get
			{
				// Options are stored on the view model, so the DataContext must already hold a
				// StepViewModel or the cast in GetViewModel fails.
				return this.GetViewModel().Options;
			}
			set
			{
				this.GetViewModel().Options = value;
			}
		}

		public StepViewModel GetViewModel()
		{
			return (StepViewModel)base.DataContext;
		}

		public void SetViewModel(StepViewModel viewModel)
		{
			base.DataContext = viewModel;
		}

		public event RoutedEventHandler Checked;

		public event RefreshHandler NextButtonPressed;

		/// <summary>
		/// Needs the named TextBlocks from InitializeComponent; BuildSummary dereferences all
		/// three, so they are assigned before the background work is queued.
		/// </summary>
		public void Load()
		{
			this.GetViewModel().AddTb = this.tbAdd;
			this.GetViewModel().DeleteTb = this.tbDelete;
			this.GetViewModel().UpdateTb = this.tbUpdate;
			this.Options.SetIsDirty(true);
			// The Dispatcher is passed as the work item's state so the view model can run the
			// UI-touching summary build on the UI thread.
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().Load), base.Dispatcher);
		}

		/// <summary>
		/// Ignored while Options is null; an indeterminate checkbox (IsChecked null) counts as
		/// dirty.
		/// </summary>
		private void OnSaveCheckChanged(object sender, RoutedEventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (this.Options == null)
			{
				return;
			}
			if (checkBox.IsChecked != null)
			{
				this.Options.SetIsDirty(checkBox.IsChecked.GetValueOrDefault());
				return;
			}
			this.Options.SetIsDirty(true);
		}

		public event RefreshHandler Confirmed;

		public event EventHandler StateChanged;

		public void RaiseConfirmed()
		{
			RefreshHandler handler = this.Confirmed;
			if (handler == null)
			{
				return;
			}
			handler();
		}

		public sealed class StepViewModel : ViewModelBase, IViewModel
		{
			public bool UpdateVisible
			{
				get
				{
					// False until a TextBlock is attached and BuildSummary has appended at least
					// one inline, so empty sections stay hidden.
					return this.UpdateTb != null && this.UpdateTb.Inlines.Count > 0;
				}
			}

			public bool DeleteVisible
			{
				get
				{
					return this.DeleteTb != null && this.DeleteTb.Inlines.Count > 0;
				}
			}

			public bool AddVisible
			{
				get
				{
					return this.AddTb != null && this.AddTb.Inlines.Count > 0;
				}
			}

			public TextBlock AddTb
			{
				get
				{
					return this.addTb;
				}
				set
				{
					if (this.addTb == value)
					{
						return;
					}
					this.addTb = value;
					// The setter notifies two properties, and only when the reference actually
					// changes.
					this.OnPropertyChanged(StringTable.Get(522404608));
					this.OnPropertyChanged(StringTable.Get(522404628));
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
					if (this.updateTb == value)
					{
						return;
					}
					this.updateTb = value;
					this.OnPropertyChanged(StringTable.Get(522404579));
					this.OnPropertyChanged(StringTable.Get(522404596));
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
					if (this.deleteTb == value)
					{
						return;
					}
					this.deleteTb = value;
					this.OnPropertyChanged(StringTable.Get(522404544));
					this.OnPropertyChanged(StringTable.Get(522404561));
				}
			}

			public DrawingExportModel Options { get; set; }

			internal override void Load(object state)
			{
				// BuildSummary touches TextBlock inlines, so it is routed through the given
				// Dispatcher; the notifications that follow let bindings re-read the visibility
				// and TextBlock properties.
				base.RunOnDispatcher((Dispatcher)state, new Action(this.BuildSummary));
				this.OnPropertyChanged(StringTable.Get(522404628));
				this.OnPropertyChanged(StringTable.Get(522404561));
				this.OnPropertyChanged(StringTable.Get(522404596));
				this.OnPropertyChanged(StringTable.Get(522404608));
				this.OnPropertyChanged(StringTable.Get(522404579));
				this.OnPropertyChanged(nameof(DeleteVisible));
			}

			/// <summary>
			/// Appends a plain or bold run, optionally followed by a LineBreak, to the target's
			/// inline collection.
			/// </summary>
			private void AppendText(TextBlock target, string text, bool lineBreak, bool bold)
			{
				if (bold)
				{
					target.Inlines.Add(new Bold(new Run(text)));
				}
				else
				{
					target.Inlines.Add(new Run(text));
				}
				if (lineBreak)
				{
					target.Inlines.Add(new LineBreak());
				}
			}

			private void BuildSummary()
			{
				// Clearing first lets the summary be rebuilt without duplicating earlier text.
				this.AddTb.Inlines.Clear();
				this.UpdateTb.Inlines.Clear();
				this.DeleteTb.Inlines.Clear();
				// Box paths are used only when settings exist, the box page is enabled and at
				// least one CAD file is present.
				bool hasBoxFiles = this.Options.CadSettings != null && this.Options.CadSettings.HasBoxPage && this.Options.CadFiles.Any<PririLorFile>();
				Dictionary<string, string> boxPaths = new Dictionary<string, string>();
				if (hasBoxFiles)
				{
					// Keyed by ExternalID with the value Path plus a separator plus Name;
					// ToDictionary throws if two files share an ExternalID.
					boxPaths = this.Options.CadFiles.ToDictionary((PririLorFile x) => x.ExternalID, (PririLorFile x) => x.Path + StringTable.Get(522418281) + x.Name);
				}
				if (this.Options.IsSaved)
				{
					string existingLink = LinkFormatter.GetExistingLink(this.Options);
					// The entry under the empty-string key is the one shown next to the drawing
					// itself.
					string boxPath = (hasBoxFiles && boxPaths.ContainsKey(string.Empty)) ? (StringTable.Get(522404525) + boxPaths[string.Empty]) : string.Empty;
					if (this.Options.KeyId != null)
					{
						string drawingName = DrawingMetadataService.FindByKey(this.Options.TeklaModel, this.Options.KeyId.Value)?.Name;
						// With no existing link the drawing is listed as added, otherwise as
						// updated; a name lookup that finds nothing leaves only the box path.
						this.AppendText((existingLink == null) ? this.AddTb : this.UpdateTb, StringTable.Get(522404528), true, true);
						this.AppendText((existingLink == null) ? this.AddTb : this.UpdateTb, drawingName + boxPath, true, false);
					}
					else if (existingLink != null)
					{
						// A saved export with no key but an existing link is listed under
						// deletions.
						this.AppendText(this.DeleteTb, StringTable.Get(522404486), true, true);
						if (boxPath != null)
						{
							this.AppendText(this.DeleteTb, boxPath, true, false);
						}
					}
				}
				StringBuilder missingViews = new StringBuilder();
				foreach (DrawingExportModel.ViewInfo viewInfo in this.Options.ViewInfos)
				{
					// Only views without a name are collected, each followed by a separator.
					if (viewInfo.ViewName == null)
					{
						missingViews.Append(viewInfo.ViewType + StringTable.Get(522414483));
					}
				}
				if (missingViews.Length > 0)
				{
					this.AppendText(this.AddTb, StringTable.Get(522404493), true, true);
					// The last two characters of the joined list are dropped, so the text ends at
					// the final view type.
					this.AppendText(this.AddTb, missingViews.ToString(0, missingViews.Length - 2), true, false);
				}
				string header = StringTable.Get(522404511);
				StringBuilder added = new StringBuilder();
				StringBuilder updated = new StringBuilder();
				StringBuilder deleted = new StringBuilder();
				foreach (DrawingExportModel.ViewExportItem item in this.Options.ExportItems)
				{
					string line;
					// Items whose ExportName matches a CAD file's ExternalID get that file's box
					// path in the line; others get the name alone.
					if (hasBoxFiles && boxPaths.ContainsKey(item.ExportName))
					{
						line = item.Name + StringTable.Get(522404525) + boxPaths[item.ExportName] + StringTable.Get(522404449);
					}
					else
					{
						line = item.Name + StringTable.Get(522414483);
					}
					// States other than New, Update and Delete add nothing to any section.
					switch (item.State)
					{
					case DrawingExportModel.ViewExportItem.ExportState.New:
						added.Append(line);
						break;
					case DrawingExportModel.ViewExportItem.ExportState.Update:
						updated.Append(line);
						break;
					case DrawingExportModel.ViewExportItem.ExportState.Delete:
						deleted.Append(line);
						break;
					}
				}
				// Each section gets the shared bold header only when it has items, which in turn
				// makes its visibility property true.
				if (added.Length > 0)
				{
					this.AppendText(this.AddTb, header, true, true);
					this.AppendText(this.AddTb, added.ToString(0, added.Length - 2), true, false);
				}
				if (updated.Length > 0)
				{
					this.AppendText(this.UpdateTb, header, true, true);
					this.AppendText(this.UpdateTb, updated.ToString(0, updated.Length - 2), true, false);
				}
				if (deleted.Length > 0)
				{
					this.AppendText(this.DeleteTb, header, true, true);
					this.AppendText(this.DeleteTb, deleted.ToString(0, deleted.Length - 2), true, false);
				}
			}

			private TextBlock addTb;

			private TextBlock updateTb;

			private TextBlock deleteTb;
		}
	}
}
