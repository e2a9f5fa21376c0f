/*
 * A wizard step that lets the user choose what to export from a model's change history and which
 * base point to use, and saves those choices into a DrawingPackage. Load runs AgendaViewModel.Load
 * on a thread-pool thread, passing the control's Dispatcher as its state. That method works out
 * whether the basics and drawings options are available and checked, and builds the list of base
 * points and the selected index. Next copies the view model's choices into Options, asks for
 * confirmation if the chosen base point differs from the stored one, and then raises Saved.
 * PageChanged is forwarded from the view model when either checkbox changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Tekla.Structures.Model;

namespace ChangeSummary
{
	public sealed partial class AgendaStep : UserControl, IDrawingView, IViewModel
	{
		public AgendaStep()
		{
			// The view model becomes the DataContext here, so GetViewModel works from this point
			// on; the handler below relies on it.
			SetViewModel(new AgendaViewModel());
			GetViewModel().PropertyChanged += (sender, e) =>
			{
				// These are the same keys that BasicsChecked and DrawingsChecked pass to
				// OnPropertyChanged, so only those two changes reach PageChanged.
				if (e.PropertyName == StringTable.Get(2141026564) || e.PropertyName == StringTable.Get(2141026780))
					PageChanged?.Invoke(sender, e);
			};
			InitializeComponent();
		}

		public event SavedHandler Saved;

		public event EventHandler PageChanged;

		public DrawingPackage Options
		{
			get { return GetViewModel().Options; }
			set { GetViewModel().Options = value; }
		}

		public string Title => StringTable.Get(2141027907);

		public bool NextEnabled => GetViewModel().NextEnabled;

		public bool BackEnabled => false;

		public void Activate()
		{
		}

		public AgendaViewModel GetViewModel()
		{
			return (AgendaViewModel)DataContext;
		}

		public void SetViewModel(AgendaViewModel viewModel) => DataContext = viewModel;

		public void ApplyBasePoint()
		{
			// ElementAtOrDefault gives null when the index is out of range, and the
			// null-conditional operators give null when the list is null, so the stored name is
			// cleared in those cases.
			Options.ActiveDrawingName = GetViewModel().BasePointObjects?.ElementAtOrDefault(GetViewModel().SelectedBasePointIndex)?.Guid;
			Options.IsGuidLocked = true;
		}

		public void Next()
		{
			// Without a Saved subscriber, Next leaves Options untouched.
			if (Saved == null)
				return;

			Options.IsIncluded = GetViewModel().BasicsChecked;
			Options.IsValid = GetViewModel().DrawingsChecked;
			Options.IsGuidLocked = true;
			// Entries are cleared whenever drawings end up unchecked, including when
			// DrawingsEnabled is false.
			if (!Options.IsValid)
				Options.Entries.Clear();

			// A negative index or one past the list gives null, so Origin is cleared rather than
			// throwing.
			BasePointItem selected = GetViewModel().SelectedBasePointIndex >= 0
				? GetViewModel().BasePointObjects?.ElementAtOrDefault(GetViewModel().SelectedBasePointIndex)
				: null;
			GetViewModel().Options.Origin = selected?.BasePoint;

			// The prompt appears only when a different base point was stored before; a brand-new
			// package skips it. If the user answers No, the Options fields set above stay changed
			// but Saved is not raised.
			if (selected != null && !string.IsNullOrEmpty(Options.ActiveDrawingName) && selected.Guid != Options.ActiveDrawingName)
			{
				// Finds the previously stored base point by the string form of its Guid so its
				// name can go into the message; if none is found, other text is used instead.
				BasePoint previous = HashCalculator.GetObjects().OfType<BasePoint>().FirstOrDefault(IsPreviousBasePoint);
				MessageBoxResult result = MessageBox.Show(
					StringTable.Get(2141027966) + (previous != null
						? StringTable.Get(2141027842) + previous.Name + StringTable.Get(2140935820)
						: StringTable.Get(2140963836)),
					StringTable.Get(2140942917),
					MessageBoxButton.YesNo);
				if (result == MessageBoxResult.No)
					return;
			}

			Saved();
		}

		public void Load()
		{
			WaitCallback callback = GetViewModel().Load;
			// Load runs on a pool thread, so the view model's change notifications are raised off
			// the UI thread.
			ThreadPool.QueueUserWorkItem(callback, Dispatcher);
		}

		private bool IsPreviousBasePoint(BasePoint basePoint) => basePoint.Guid.ToString() == Options.ActiveDrawingName;

		/// <summary>
		/// Filled by ReadGridDefinitions. It does not override equality, so the HashSet keeps every
		/// instance added.
		/// </summary>
		public sealed class GridDefinition
		{
			public string X;
			public string Y;
			public string Z;

			public string Name { get; set; }
		}

		public sealed class AgendaViewModel : NotifyBase, IViewModel
		{
			private bool basicsChecked;
			private bool basicsEnabled;
			private bool drawingsChecked;
			private bool deleteEnabled;
			private bool drawingsEnabled;
			private DateTime? lastBasicsExport;
			private ObservableList<BasePointItem> basePointObjects;
			private List<Grid> gridElements;
			private int selectedBasePointIndex;
			private int selectedGridIndex;

			private static string namePattern = StringTable.Get(2141026310);
			private static string valuePattern = StringTable.Get(2141026359);
			private static Regex coordinateRegex = new Regex(StringTable.Get(2141026527));
			/// <summary>
			/// The name pattern is wrapped between two fixed strings before it is compiled.
			/// </summary>
			private static Regex nameRegex = new Regex(string.Concat(StringTable.Get(2140935828), namePattern, StringTable.Get(2141026456)));
			private static Regex valueRegex = new Regex(valuePattern, RegexOptions.IgnoreCase);

			public Visibility GridsVisible => DrawingsChecked ? Visibility.Visible : Visibility.Collapsed;

			public DrawingPackage Options { get; set; }

			/// <summary>
			/// Returns false if either list is null, so the first assignment always notifies.
			/// Otherwise it compares items in order; two lists of two items that match on Guid,
			/// Name and Id return true, and the setter then skips the notification.
			/// </summary>
			private bool SameBasePoints(ObservableList<BasePointItem> first, ObservableList<BasePointItem> second)
			{
				if (first == null || second == null)
					return false;
				if (first.Count != second.Count)
					return false;

				bool equal = true;
				for (int i = 0; i < first.Count; i++)
				{
					// Once equal is false, the && skips IsSameAs for the remaining items.
					equal = equal && first[i].IsSameAs(second[i]);
				}
				return equal;
			}

			public ObservableList<BasePointItem> BasePointObjects
			{
				get { return basePointObjects; }
				set
				{
					if (SameBasePoints(basePointObjects, value))
						return;
					basePointObjects = value;
					OnPropertyChanged(StringTable.Get(2141026452));
				}
			}

			public string BasicsText
			{
				get
				{
					string prefix = StringTable.Get(2141026493);
					string state;
					if (!BasicsEnabled)
						state = StringTable.Get(2141026465);
					else
						state = StringTable.Get(2141026637) + lastBasicsExport.Value.ToLocalTime().ToString(StringTable.Get(2141026672));
					return prefix + state;
				}
			}

			public int SelectedBasePointIndex
			{
				get { return selectedBasePointIndex; }
				set
				{
					if (selectedBasePointIndex == value)
						return;
					selectedBasePointIndex = value;
					OnPropertyChanged(StringTable.Get(2141026585));
				}
			}

			public bool BasicsChecked
			{
				get { return basicsChecked; }
				set
				{
					if (value == basicsChecked)
						return;
					basicsChecked = value;
					OnPropertyChanged(StringTable.Get(2141026564));
				}
			}

			public bool BasicsEnabled
			{
				get { return basicsEnabled; }
				set
				{
					if (value == basicsEnabled)
						return;
					basicsEnabled = value;
					OnPropertyChanged(StringTable.Get(2141026600));
				}
			}

			public bool DrawingsChecked
			{
				// A stored true reads as false while drawings are disabled, and NextEnabled
				// follows this.
				get { return drawingsChecked && DrawingsEnabled; }
				set
				{
					if (value == drawingsChecked)
						return;
					drawingsChecked = value;
					OnPropertyChanged(StringTable.Get(2141026780));
				}
			}

			public bool DeleteEnabled
			{
				get { return deleteEnabled; }
				set
				{
					if (value == deleteEnabled)
						return;
					deleteEnabled = value;
					OnPropertyChanged(StringTable.Get(2141026758));
				}
			}

			public bool DrawingsEnabled
			{
				get { return drawingsEnabled; }
				set
				{
					if (value == drawingsEnabled)
						return;
					drawingsEnabled = value;
					OnPropertyChanged(StringTable.Get(2141026794));
				}
			}

			public bool NextEnabled => DrawingsChecked || BasicsChecked;

			public List<Grid> GridElements
			{
				get { return gridElements; }
				set
				{
					if (gridElements == value)
						return;
					gridElements = value;
					OnPropertyChanged(StringTable.Get(2141026716));
				}
			}

			public int SelectedGridIndex
			{
				get { return selectedGridIndex; }
				set
				{
					if (selectedGridIndex == value)
						return;
					selectedGridIndex = value;
					OnPropertyChanged(StringTable.Get(2141026689));
				}
			}

			internal override void Load(object state)
			{
				DrawingsEnabled = Options.HasDrawings();
				bool noChanges = false;
				ExportService service = Options.CreateReference();
				try
				{
					ChangeSet changes = service.GetChanges(Options.NextSheetNumber, Options.NextPageNumber);
					ModelInfo info = changes.GetModelInfo();
					// If GetChanges throws, lastBasicsExport keeps its earlier value.
					lastBasicsExport = info?.GetLastRevision()?.GetDate();
					if (lastBasicsExport.HasValue)
					{
						// noChanges is true only when there are neither revisions nor removals.
						noChanges = changes.GetRevisions().Count == 0 && changes.GetRemovals().Count == 0;
						DateTime latest = lastBasicsExport.Value;
						// Example: last export at 10:00 and newest revision at 11:00 gives latest
						// 11:00, and 11:00 >= 11:00 checks drawings. A newest revision at 09:00
						// leaves latest at 10:00, so drawings are unchecked.
						DateTime? lastRevision = changes.GetRevisions().Count > 0
							? changes.GetRevisions().Max(revision => revision.GetDate())
							: (DateTime?)null;
						if (lastRevision.HasValue && lastRevision.Value > latest)
							latest = lastRevision.Value;
						if (lastRevision.HasValue)
							DrawingsChecked = changes.GetRevisions().Count > 0 && lastRevision.Value >= latest;
					}
				}
				catch (Exception ex)
				{
					Logger.Error(StringTable.Get(2140967728), ex);
				}

				string modelPath = Options.ModelPath;
				// Basics are offered only when ProjectAuthor equals the model path and an earlier
				// export date exists.
				BasicsEnabled = Options.ProjectAuthor == modelPath && lastBasicsExport.HasValue;
				// Once true, BasicsChecked stays true. Otherwise it turns on when basics are
				// unavailable or there are changes.
				BasicsChecked = BasicsChecked | (!BasicsEnabled || !noChanges);

				List<BasePointItem> items = new List<BasePointItem>();
				foreach (BasePoint basePoint in HashCalculator.GetObjects().OfType<BasePoint>())
				{
					BasePointItem item = new BasePointItem(basePoint);
					item.Name = basePoint.Name;
					items.Add(item);
				}

				// The stored base point is matched by its Guid string, and index 0 is the default.
				int storedIndex = items.FindIndex(candidate => Options.ActiveDrawingName == candidate?.Guid);
				SelectedBasePointIndex = storedIndex >= 0 ? storedIndex : 0;
				BasePointObjects = new ObservableList<BasePointItem>(items);
				// This runs only when there was no stored match. It stops at the first current
				// base point; each earlier item sets the index to the last item, and that index
				// remains if no item is current.
				for (int i = 0; storedIndex < 0 && i < items.Count; i++)
				{
					if (Options.ActiveDrawingName == items[i]?.Guid)
					{
						SelectedBasePointIndex = i;
						break;
					}
					if (items[i].BasePoint.IsCurrentBasePoint)
					{
						SelectedBasePointIndex = i;
						break;
					}
					SelectedBasePointIndex = items.Count - 1;
				}

				OnPropertyChanged(StringTable.Get(2141026729));
			}

			private HashSet<GridDefinition> ReadGridDefinitions(DrawingPackage package)
			{
				// Searches every subfolder of a folder inside the model directory. A file is kept
				// when its lower-cased extension, without the dot, is found within the extensions
				// string.
				string modelPath = package.Model.GetInfo().ModelPath;
				string folder = Path.Combine(modelPath, StringTable.Get(2140970517));
				string extensions = StringTable.Get(2141027928);
				try
				{
					List<string> files = Directory.EnumerateFiles(folder, StringTable.Get(2141027925), SearchOption.AllDirectories)
						.Where(file => extensions.Contains(Path.GetExtension(file).TrimStart('.').ToLowerInvariant()))
						.ToList();
					if (files.Count < 0)
						return null;

					HashSet<GridDefinition> definitions = new HashSet<GridDefinition>();
					foreach (string file in files)
					{
						string[] lines = File.ReadAllLines(file);
						// Each file produces one definition; a key that repeats within a file
						// overwrites the earlier value.
						GridDefinition definition = new GridDefinition();
						foreach (string line in lines)
						{
							string value;
							// The key part of the line is discarded; only the text after the
							// separator is parsed.
							SplitLine(line, out value);
							string parsed = ExtractValue(value);
							if (coordinateRegex.IsMatch(line))
							{
								// Coordinate lines are sorted by their first character, which is
								// compared case-sensitively; other first characters are ignored.
								switch (line[0])
								{
									case 'x':
										definition.X = parsed;
										break;
									case 'y':
										definition.Y = parsed;
										break;
									case 'z':
										definition.Z = parsed;
										break;
								}
							}
							else if (nameRegex.IsMatch(line))
							{
								definition.Name = ExtractValue(value);
							}
						}
						definitions.Add(definition);
					}
					return definitions;
				}
				catch (Exception ex)
				{
					// Any IO or regex error is shown to the user, and null is returned.
					HashCalculator.ShowErrors(new string[] { ex.Message });
					return null;
				}
			}

			private static string ExtractValue(string text)
			{
				Match match = valueRegex.Match(text);
				// Group 0 is the whole match, so the entire matched text is returned, or null when
				// there is no match.
				return match.Success ? match.Groups[0].Value : null;
			}

			private static string SplitLine(string text, out string value)
			{
				int index = text.IndexOf(StringTable.Get(2140959681), StringComparison.Ordinal);
				if (index < 0)
				{
					value = string.Empty;
					return text;
				}
				string key = text.Substring(0, index);
				// Only one character after the separator's start is skipped. A line without the
				// separator returns itself as the key, with an empty value.
				value = text.Substring(index + 1);
				return key;
			}
		}

		public sealed class BasePointItem : ItemBase
		{
			private BasePoint basePoint;
			private string name;

			public BasePointItem(BasePoint basePoint) => this.basePoint = basePoint;

			public string Guid => basePoint == null ? null : basePoint.Guid.ToString();

			public BasePoint BasePoint => basePoint;

			public bool IsSameAs(BasePointItem other)
			{
				if (other == null)
					return false;
				// Name includes the coordinate system suffix, so it takes part in the comparison.
				// Both BasePoint values are dereferenced.
				return Guid == other.Guid && Name == other.Name && BasePoint.Id == other.BasePoint.Id;
			}

			public override string Name
			{
				get
				{
					// The raw name gets the coordinate system appended, between two fixed strings,
					// only when one is set.
					if (BasePoint != null && !string.IsNullOrEmpty(BasePoint.CoordinateSystem))
						return name + StringTable.Get(2141026327) + BasePoint.CoordinateSystem + StringTable.Get(2141026318);
					return name;
				}
				set
				{
					// The setter compares against the raw name, not the decorated value that the
					// getter returns.
					if (name == value)
						return;
					name = value;
					OnPropertyChanged(StringTable.Get(2140987546));
				}
			}
		}
	}
}
