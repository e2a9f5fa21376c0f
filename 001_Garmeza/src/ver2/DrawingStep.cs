/*
 * Lists the drawings of the model so the user can choose which to upload, each with an action
 * (New, Update or Delete) and a view port, and writes the choices into the shared export options.
 * BeginLoad and QueueReload run PageModel.LoadDrawings on a thread-pool thread. That method asks
 * the upload client which sheets were uploaded before, builds one DrawingRow per drawing plus a
 * Delete-only row for each uploaded sheet still left in its lookup, and replaces List. Checkbox
 * clicks queue UpdateNextEnabled; the NextEnabled setter posts NextEnabledChanged through the
 * synchronization context captured when the model was built, and the page relays it. Proceed
 * checks the selected rows, builds upload entries, checks site limits when IncludeBolts is set,
 * and raises Proceeded.
 */
using PluginCore.RPC;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Tekla.Structures.Drawing;
using Tekla.Structures.DrawingInternal;

namespace a
{
	using ExportOptions = App.Wizard.DrawingExport;
	using DrawingProperties = App.Wizard.DrawingExport.ExportHeader;
	using SheetUpload = App.Wizard.DrawingExport.DrawingEntry;
	using UploadAction = App.Wizard.DrawingExport.DrawingEntry.ChangeKind;
	// The page is the drawing step of the App.Wizard export wizard (its options are App.Wizard.DrawingExport).
	using DrawingExportSettings = ChangeSummary.UploadClient.DrawingExportSettings;
	using ViewFragment = ChangeSummary.UploadClient.ViewFragment;
	using SiteRestrictions = ChangeSummary.UploadClient.SiteRestrictions;

	public sealed partial class DrawingStep : UserControl, App.Wizard.IExportStep, App.Wizard.IChangeNotifier
	{
		/// <summary>
		/// Data context of the page, holding the rows, the two parameter lists that fill the
		/// discipline combo boxes, and the header values copied back into the options on Proceed.
		/// </summary>
		public sealed class PageModel : ViewModelBase, App.Wizard.IChangeNotifier
		{
			/// <summary>
			/// Entry of a row's view port drop-down. The "(None)" entry has a null View and null
			/// Height. Other entries take Height from the Z of their view's coordinate origin and
			/// Identifier from the view's GUID.
			/// </summary>
			public sealed class ViewPortItem : App.Wizard.NamedItemBase
			{
				private string name;

				public double? Height;

				public View View;

				public string Identifier;

				public override string Name
				{
					get
					{
						return name;
					}
					set
					{
						name = value;
					}
				}
			}

			/// <summary>
			/// Grid row. A drawing row has DrawingObject set and DrawingID taken from the drawing
			/// identifier. A row built from an uploaded sheet alone has DrawingID 0, no
			/// DrawingObject and only the Delete action.
			/// </summary>
			public sealed class DrawingRow : App.Wizard.NamedItemBase
			{
				private bool isSelected;

				public Drawing DrawingObject;

				private int selectedViewPortIndex;

				private string discipline;

				private string subDiscipline;

				private string name;

				private string title1;

				private string lastUpload;

				private string sheetNumber;

				private List<ViewPortItem> viewPorts;

				private int drawingID;

				private string externalID;

				private List<UploadAction> actionList;

				private UploadAction action;

				public bool IsSelected
				{
					get
					{
						return isSelected;
					}
					set
					{
						if (isSelected != value)
						{
							isSelected = value;
							// Selection is undone only when the row has neither an action list nor
							// a drawing ID. Object initializers assign in order, so DrawingID must
							// come before IsSelected for this check to see it. The change event is
							// raised even when the value is reverted.
							if (ActionList == null && DrawingID == 0)
							{
								isSelected = false;
							}
							OnPropertyChanged("IsSelected");
						}
					}
				}

				public string Discipline
				{
					get
					{
						return discipline;
					}
					set
					{
						discipline = value;
					}
				}

				public string SubDiscipline
				{
					get
					{
						return subDiscipline;
					}
					set
					{
						subDiscipline = value;
					}
				}

				public override string Name
				{
					get
					{
						return name;
					}
					set
					{
						name = value;
					}
				}

				public string Title1
				{
					get
					{
						return title1;
					}
					set
					{
						title1 = value;
					}
				}

				public string LastUpload
				{
					get
					{
						return lastUpload;
					}
					set
					{
						lastUpload = value;
					}
				}

				public string SheetNumber
				{
					get
					{
						return sheetNumber;
					}
					set
					{
						sheetNumber = value;
					}
				}

				/// <summary>
				/// Index into ViewPorts. After AssignViewPorts, index 0 is always the "(None)"
				/// entry.
				/// </summary>
				public int SelectedViewPortIndex
				{
					get
					{
						return selectedViewPortIndex;
					}
					set
					{
						if (value != selectedViewPortIndex)
						{
							selectedViewPortIndex = value;
							OnPropertyChanged("SelectedViewPortIndex");
						}
					}
				}

				public List<ViewPortItem> ViewPorts
				{
					get
					{
						return viewPorts;
					}
					set
					{
						if (viewPorts != value)
						{
							viewPorts = value;
							OnPropertyChanged("ViewPorts");
						}
					}
				}

				public int DrawingID
				{
					get
					{
						return drawingID;
					}
					set
					{
						drawingID = value;
					}
				}

				public string ExternalID
				{
					get
					{
						return externalID;
					}
					set
					{
						externalID = value;
					}
				}

				public List<UploadAction> ActionList
				{
					get
					{
						return actionList;
					}
					set
					{
						actionList = value;
					}
				}

				public UploadAction Action
				{
					get
					{
						return action;
					}
					set
					{
						action = value;
					}
				}
			}

			/// <summary>
			/// CreateOperation captures the synchronization context current when the model is
			/// constructed. Post later runs handlers there even when NextEnabled is set from a
			/// thread-pool thread.
			/// </summary>
			private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

			private BindableList<DrawingRow> list;

			private string constantDisciplineValue;

			private string disciplineName;

			private string subDisciplineName;

			private bool constantDisciplineVisible;

			private List<string> drawingParameters;

			private List<string> drawingParametersMain;

			private int disciplineIndex;

			private int subDisciplineIndex;

			private bool nextEnabled;

			private EventHandler nextEnabledChanged;

			private int lastBuildingModelID;

			/// <summary>
			/// Shared by every PageModel instance. The constructor resets it to -1, so the first
			/// LoadDrawings of a new model always sees a changed PartCounter and reapplies the
			/// geometry selection.
			/// </summary>
			private static int? staticLastBuildingModelID;

			private ExportOptions options;

			/// <summary>
			/// Property names of Drawing, in the same order as the display names that follow the
			/// first entry of both parameter lists.
			/// </summary>
			internal List<string> propertyNames = new List<string>();

			/// <summary>
			/// Maps the external ID of each uploaded sheet to its sheet name. Proceed copies it
			/// into Options.Tags only when it is non-empty.
			/// </summary>
			private Dictionary<string, string> existingUploads;

			/// <summary>
			/// Visible when any row marked for upload has a blank name. UpdateNextEnabled keeps
			/// Next disabled while this holds.
			/// </summary>
			public Visibility WarningTextVisibility
			{
				get
				{
					if (List != null && List.Any((DrawingRow row) => row.IsSelected && string.IsNullOrWhiteSpace(row.Name)))
					{
						return Visibility.Visible;
					}
					return Visibility.Collapsed;
				}
			}

			public int LastBuildingModelID
			{
				get
				{
					return lastBuildingModelID;
				}
				set
				{
					lastBuildingModelID = value;
				}
			}

			public static int? StaticLastBuildingModelID
			{
				get
				{
					return staticLastBuildingModelID;
				}
				set
				{
					staticLastBuildingModelID = value;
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

			public bool NextEnabled
			{
				get
				{
					return nextEnabled;
				}
				set
				{
					// The change event and the posted notification fire only on a real change, so
					// repeated sets of the same value post nothing.
					if (nextEnabled != value)
					{
						nextEnabled = value;
						OnPropertyChanged("NextEnabled");
						asyncOperation.Post(delegate
						{
							nextEnabledChanged?.Invoke(null, null);
						}, null);
					}
				}
			}

			public BindableList<DrawingRow> List
			{
				get
				{
					return list;
				}
				set
				{
					list = value;
					OnPropertyChanged("List");
					// DrawingNumberVisibility is computed from the rows, so a new list must
					// announce it too.
					OnPropertyChanged("DrawingNumberVisibility");
				}
			}

			public bool ConstantDisciplineVisible
			{
				get
				{
					return constantDisciplineVisible;
				}
				set
				{
					constantDisciplineVisible = value;
					OnPropertyChanged("ConstantDisciplineVisible");
					OnPropertyChanged("DisciplineVisible");
				}
			}

			public string ConstantDisciplineValue
			{
				get
				{
					return constantDisciplineValue;
				}
				set
				{
					constantDisciplineValue = value;
					OnPropertyChanged("ConstantDisciplineValue");
				}
			}

			public string DisciplineName
			{
				get
				{
					return disciplineName;
				}
				set
				{
					disciplineName = value;
					OnPropertyChanged("DisciplineName");
				}
			}

			public bool DisciplineVisible => !ConstantDisciplineVisible;

			public string SubDisciplineName
			{
				get
				{
					return subDisciplineName;
				}
				set
				{
					subDisciplineName = value;
					OnPropertyChanged("SubDisciplineName");
					OnPropertyChanged("SubDisciplineVisible");
					OnPropertyChanged("DrawingParameters");
				}
			}

			public bool SubDisciplineVisible => !string.IsNullOrEmpty(subDisciplineName);

			public string DisciplineColumnName => "Discipline";

			public string SubDisciplineColumnName => "SubDiscipline";

			/// <summary>
			/// Index into DrawingParametersMain, where 0 is "(None)" and means no discipline
			/// parameter.
			/// </summary>
			public int DisciplineIndex
			{
				get
				{
					return disciplineIndex;
				}
				set
				{
					disciplineIndex = value;
					OnPropertyChanged("DisciplineIndex");
				}
			}

			/// <summary>
			/// Index into DrawingParameters, where 0 is the empty entry.
			/// </summary>
			public int SubDisciplineIndex
			{
				get
				{
					return subDisciplineIndex;
				}
				set
				{
					subDisciplineIndex = value;
					OnPropertyChanged("SubDisciplineIndex");
				}
			}

			public bool DrawingNumberVisibility
			{
				get
				{
					if (List != null)
					{
						return List.Any((DrawingRow row) => !string.IsNullOrEmpty(row.SheetNumber));
					}
					return false;
				}
			}

			public List<string> DrawingParameters
			{
				get
				{
					return drawingParameters;
				}
				set
				{
					drawingParameters = value;
					OnPropertyChanged("DrawingParameters");
				}
			}

			public List<string> DrawingParametersMain
			{
				get
				{
					return drawingParametersMain;
				}
				set
				{
					drawingParametersMain = value;
					OnPropertyChanged("DrawingParametersMain");
				}
			}

			public Dictionary<string, string> ExistingUploads
			{
				get
				{
					return existingUploads;
				}
				set
				{
					existingUploads = value;
				}
			}

			public PageModel()
			{
				StaticLastBuildingModelID = -1;
			}

			public void AddNextEnabledChanged(EventHandler handler)
			{
				// Lock-free add: combines the handler with the delegate just read and swaps it in
				// only if the field still holds that delegate. Otherwise it retries with the newer
				// value, so concurrent adds are not lost.
				EventHandler eventHandler = nextEnabledChanged;
				while (true)
				{
					EventHandler eventHandler2 = eventHandler;
					EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
					eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, value, eventHandler2);
					if (eventHandler == eventHandler2)
					{
						break;
					}
				}
			}

			public void RemoveNextEnabledChanged(EventHandler handler)
			{
				// Same compare-exchange retry as AddNextEnabledChanged, using Delegate.Remove.
				EventHandler eventHandler = nextEnabledChanged;
				while (true)
				{
					EventHandler eventHandler2 = eventHandler;
					EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
					eventHandler = Interlocked.CompareExchange(ref nextEnabledChanged, value, eventHandler2);
					if (eventHandler == eventHandler2)
					{
						break;
					}
				}
			}

			public void AssignViewPorts(List<View> views, ref DrawingRow row)
			{
				// The previous index is kept by position and restored after the list is rebuilt.
				int selectedViewPortIndex = row.SelectedViewPortIndex;
				views = views.OrderBy((View sortedView) => sortedView.Name).ToList();
				ViewPortItem noneViewPort = new ViewPortItem
				{
					Name = "(None)",
					View = null
				};
				noneViewPort.Height = null;
				List<ViewPortItem> viewPorts = new List<ViewPortItem>();
				foreach (View view in views)
				{
					// Only planar views become view ports.
					if (TeklaHelpers.IsPlanarView(view))
					{
						double? originZ = view.ViewCoordinateSystem.Origin.Z;
						string viewName;
						if (string.IsNullOrWhiteSpace(view.Name))
						{
							// An unnamed view is shown as "View" followed by its view type name.
							string prefix = "View";
							View.ViewTypes viewType = view.ViewType;
							viewName = prefix + viewType.ToString();
						}
						else
						{
							viewName = view.Name;
						}
						viewPorts.Add(new ViewPortItem
						{
							Name = viewName,
							Identifier = view.GetIdentifier().GUID.ToString(),
							View = view,
							Height = originZ
						});
					}
				}
				// Example: planar views named "B" and "A" give "(None)", "A", "B", so the real
				// views start at index 1.
				viewPorts = viewPorts.OrderBy((ViewPortItem viewPort) => viewPort.Name).ToList();
				viewPorts.Insert(0, noneViewPort);
				row.ViewPorts = viewPorts;
				row.SelectedViewPortIndex = selectedViewPortIndex;
			}

			/// <summary>
			/// Runs on a thread-pool thread. The state argument is not read.
			/// </summary>
			internal void LoadDrawings(object state)
			{
				NextEnabled = false;
				Dictionary<string, string> uploadedNames = new Dictionary<string, string>();
				Dictionary<string, ViewFragment> uploadedSheets = new Dictionary<string, ViewFragment>();
				string geometrySelection = string.Empty;
				List<Drawing> drawings = Options.GetDrawings();
				ChangeSummary.UploadClient client = Options.CreateIdentity();
				try
				{
					DrawingExportSettings settings = client.GetDrawingExportSettings(Options.DrawingCounter, Options.PartCounter);
					foreach (ViewFragment sheetFragment in settings.Sheets)
					{
						// A sheet is recorded only when its ExternalID equals some drawing's GUID
						// string; any other sheet is logged and left out of both lookups.
						if (drawings.All((Drawing drawing) => drawing.GetIdentifier().GUID.ToString() != sheetFragment.ExternalID))
						{
							Dialogs.GetInstance().Log("Skipping upload of sheet \"" + sheetFragment.SheetName + "\" because the model contains drawing with GUID " + sheetFragment.ExternalID + ". Please run placement check and sheet numbering update before upload.", null, false, false);
							continue;
						}
						uploadedNames[sheetFragment.ExternalID] = sheetFragment.SheetName;
						uploadedSheets[sheetFragment.ExternalID] = sheetFragment;
					}
					// The newest upload is the building model's main upload, unless a sheet is
					// newer. Example: main upload at 10:00 and newest sheet at 11:00 means the
					// sheet's geometry selection is used.
					ViewFragment latestUpload = settings.BuildingModel?.MainUpload;
					if (settings.Sheets.Count > 0)
					{
						ViewFragment lastSheet = settings.Sheets.OrderBy((ViewFragment sheet) => sheet.UploadedDate).Last();
						if (latestUpload == null || lastSheet.UploadedDate > latestUpload.UploadedDate)
						{
							latestUpload = lastSheet;
						}
					}
					if (latestUpload != null)
					{
						geometrySelection = latestUpload.GeometrySelection;
					}
					// The geometry selection is applied only when PartCounter differs from the
					// last load, so repeated loads for the same building model do not apply it
					// again.
					if (StaticLastBuildingModelID != Options.PartCounter)
					{
						StaticLastBuildingModelID = Options.PartCounter;
						Options.LoadFromXml(geometrySelection);
					}
					LastBuildingModelID = Options.PartCounter;
					DrawingProperties drawingProperties = Options.Header;
					List<DrawingRow> rows = new List<DrawingRow>();
					propertyNames = BasePointHelper.GetPropertyNames(typeof(Drawing));
					IEnumerable<string> parameterNames = propertyNames.Select(UserPropertyNames.ToDisplayName);
					// Both lists hold one leading entry followed by the display names, so each
					// offset is 1. Example: with property names [a, b], DrawingParameters is ["",
					// A, B], and SubDisciplineIndex 2 reads propertyNames[1].
					List<string> parameters = new List<string>
					{
						""
					};
					parameters.AddRange(parameterNames);
					DrawingParameters = parameters;
					int parameterOffset = DrawingParameters.Count - propertyNames.Count;
					parameters = new List<string>
					{
						"(None)"
					};
					parameters.AddRange(parameterNames);
					DrawingParametersMain = parameters;
					int mainParameterOffset = DrawingParametersMain.Count - propertyNames.Count;
					// Header fields map onto the page: Revision is the constant discipline value,
					// Title the discipline parameter and Owner the sub-discipline parameter.
					ConstantDisciplineValue = drawingProperties.Revision;
					DisciplineName = drawingProperties.Title;
					SubDisciplineName = drawingProperties.Owner;
					// The constant discipline box shows only when no discipline parameter is
					// chosen.
					ConstantDisciplineVisible = DisciplineIndex == 0;
					// Rows are matched by ExternalID, so the check state, view port list and view
					// port index survive a reload.
					Dictionary<string, DrawingRow> selectedRows = new Dictionary<string, DrawingRow>();
					if (List != null)
					{
						foreach (DrawingRow item in List)
						{
							if (item.IsSelected)
							{
								selectedRows.Add(item.ExternalID, item);
							}
						}
					}
					foreach (Drawing drawing in drawings)
					{
						string externalId = drawing.GetIdentifier().GUID.ToString();
						bool wasSelected = selectedRows.ContainsKey(externalId);
						// DrawingID is assigned before IsSelected so the IsSelected setter does
						// not reject the selection.
						DrawingRow row = new DrawingRow
						{
							DrawingID = drawing.GetIdentifier().ID,
							Name = drawing.Name,
							Title1 = drawing.Title1,
							ExternalID = externalId,
							Discipline = null,
							SubDiscipline = null,
							IsSelected = wasSelected,
							SelectedViewPortIndex = (wasSelected ? selectedRows[externalId].SelectedViewPortIndex : 0),
							ViewPorts = (wasSelected ? selectedRows[externalId].ViewPorts : null),
							LastUpload = string.Empty,
							SheetNumber = GetSheetNumber(drawing),
							DrawingObject = drawing
						};
						// Second lookup key derived from the GUID and the options content bytes.
						// It is the same value Proceed stores as the upload Guid, so a sheet
						// stored under either key counts as uploaded.
						string alternateId = BasePointHelper.ComputeKeyedHash(row.ExternalID, Options.GetContentBytes());
						ViewFragment uploadedSheet;
						if (uploadedSheets.TryGetValue(row.ExternalID, out uploadedSheet))
						{
							DateTime uploadedDate = uploadedSheet.UploadedDate;
							uploadedDate = uploadedDate.ToLocalTime();
							row.LastUpload = uploadedDate.ToString("yyyy-MM-dd HH:mm");
						}
						row.ActionList = new List<UploadAction>();
						// Already uploaded sheets offer Update and Delete, and others offer only
						// New. The first entry becomes the default action.
						if (uploadedNames.ContainsKey(row.ExternalID) || uploadedNames.ContainsKey(alternateId))
						{
							row.ActionList.Add(UploadAction.Update);
							row.ActionList.Add(UploadAction.Delete);
						}
						else
						{
							row.ActionList.Add(UploadAction.New);
						}
						row.Action = row.ActionList[0];
						if (drawing is AssemblyDrawing assemblyDrawing)
						{
							int sheetNumber = assemblyDrawing.SheetNumber;
							row.SheetNumber = sheetNumber.ToString();
						}
						// Both keys are removed so that after the loop the lookup holds only
						// sheets claimed by no drawing.
						uploadedSheets.Remove(row.ExternalID);
						uploadedSheets.Remove(alternateId);
						rows.Add(row);
						// When a display name equals the chosen entry of either combo, the
						// matching property text is read, using the index minus that list's
						// offset. With index 0 nothing normally matches and the field stays null.
						foreach (string parameterName in parameterNames)
						{
							if (parameterName == DrawingParametersMain[DisciplineIndex])
							{
								row.Discipline = BasePointHelper.GetPropertyText(drawing, propertyNames[DisciplineIndex - mainParameterOffset]);
							}
							if (parameterName == DrawingParameters[SubDisciplineIndex])
							{
								row.SubDiscipline = BasePointHelper.GetPropertyText(drawing, propertyNames[SubDisciplineIndex - parameterOffset]);
							}
						}
					}
					// Rows for leftover sheets have no drawing and can only be deleted.
					foreach (ViewFragment orphanSheet in uploadedSheets.Values)
					{
						DrawingRow orphanRow = new DrawingRow
						{
							DrawingID = 0,
							Name = orphanSheet.SheetName,
							IsSelected = true,
							Discipline = null,
							ExternalID = orphanSheet.ExternalID
						};
						DateTime uploadedDate = orphanSheet.UploadedDate;
						uploadedDate = uploadedDate.ToLocalTime();
						orphanRow.LastUpload = uploadedDate.ToString("yyyy-MM-dd HH:mm");
						orphanRow.ActionList = new List<UploadAction>
						{
							UploadAction.Delete
						};
						orphanRow.Action = orphanRow.ActionList[0];
						rows.Add(orphanRow);
					}
					// Rows marked for upload come first. List.Sort is not stable, so order within
					// each group may change.
					rows.Sort((DrawingRow first, DrawingRow second) => second.IsSelected.CompareTo(first.IsSelected));
					List = new BindableList<DrawingRow>(rows);
					UpdateNextEnabled(null);
					ExistingUploads = uploadedNames;
				}
				catch (Exception ex)
				{
					ErrorReporter.Report(ex, client);
				}
			}

			/// <summary>
			/// Returns null for drawing types without a sheet number. If no row has a number,
			/// DrawingNumberVisibility is false.
			/// </summary>
			private string GetSheetNumber(Drawing drawing)
			{
				AssemblyDrawing assemblyDrawing = drawing as AssemblyDrawing;
				if (assemblyDrawing != null)
				{
					return assemblyDrawing.SheetNumber.ToString();
				}
				SinglePartDrawing singlePartDrawing = drawing as SinglePartDrawing;
				if (singlePartDrawing != null)
				{
					return singlePartDrawing.SheetNumber.ToString();
				}
				CastUnitDrawing castUnitDrawing = drawing as CastUnitDrawing;
				if (castUnitDrawing != null)
				{
					return castUnitDrawing.SheetNumber.ToString();
				}
				return null;
			}

			/// <summary>
			/// Next requires at least one row marked for upload and no marked row with a blank
			/// name. The warning is announced first so its visibility refreshes.
			/// </summary>
			internal void UpdateNextEnabled(object state)
			{
				OnPropertyChanged("WarningTextVisibility");
				if (WarningTextVisibility == Visibility.Visible)
				{
					NextEnabled = false;
					return;
				}
				NextEnabled = List != null && List.Any((DrawingRow row) => row.IsSelected);
			}
		}

		public event App.Wizard.ChangedHandler Proceeded;

		public event EventHandler NextEnabledChanged;

		public string Title => StringTable.GetString(1609458205);

		public bool NextEnabled => GetModel().NextEnabled;

		/// <summary>
		/// The page is skipped when IncludeBolts is off. The same flag gates the site restriction
		/// check in Proceed.
		/// </summary>
		[SpecialName]
		public bool IsSkipped() => !GetModel().Options.IncludeBolts;

		public DrawingStep()
		{
			InitializeComponent();
			SetModel(new PageModel());
			// Relays the model's event so the wizard sees the page's NextEnabledChanged.
			GetModel().AddNextEnabledChanged(delegate(object sender, EventArgs e)
			{
				NextEnabledChanged?.Invoke(sender, e);
			});
		}

		/// <summary>
		/// Handles both parameter combo boxes. The discipline box writes Title; the other writes
		/// Owner and copies the constant value into Revision. Selecting index 0 stores null. A
		/// reload is queued only when the stored Title or Owner changes. Example: switching the
		/// discipline box to index 0 shows the constant box and sets Title to null.
		/// </summary>
		private void OnParameterSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (e.AddedItems.Count < 1 || comboBox == null)
			{
				return;
			}
			bool changed = false;
			string stageName = e.AddedItems.Count == 0 || comboBox.SelectedIndex == 0 ? null : e.AddedItems[0].ToString();
			DrawingProperties drawingProperties = GetModel().Options.Header;
			if (comboBox == DisciplineComboBox)
			{
				if (comboBox.SelectedIndex == 0 || stageName == null)
				{
					stageName = null;
				}
				GetModel().ConstantDisciplineVisible = comboBox.SelectedIndex == 0;
				// Once a discipline parameter is chosen, the constant value is cleared.
				if (!GetModel().ConstantDisciplineVisible)
				{
					GetModel().ConstantDisciplineValue = null;
				}
				if (drawingProperties.Title != stageName)
				{
					changed = true;
				}
				drawingProperties.Title = stageName;
			}
			else
			{
				if (drawingProperties.Owner != stageName)
				{
					changed = true;
				}
				drawingProperties.Owner = stageName;
				// A Revision change alone never triggers a reload.
				drawingProperties.Revision = GetModel().ConstantDisciplineValue;
			}
			if (changed)
			{
				QueueReload();
			}
		}

		public ExportOptions Options
		{
			get
			{
				return GetModel().Options;
			}
			set
			{
				GetModel().Options = value;
			}
		}

		public void OnActivated()
		{
		}

		public PageModel GetModel()
		{
			// Throws if the data context holds something other than a PageModel.
			return (PageModel)base.DataContext;
		}

		public void SetModel(PageModel viewModel)
		{
			base.DataContext = viewModel;
		}

		/// <summary>
		/// Only rows marked for upload among the given items get their views loaded.
		/// </summary>
		private void LoadSelectedViewPorts(IList items)
		{
			foreach (object item in items)
			{
				PageModel.DrawingRow row = item as PageModel.DrawingRow;
				if (row == null)
				{
					continue;
				}
				if (row.IsSelected)
				{
					LoadViewPorts(row);
				}
			}
		}

		// Lost in decompilation (LoadSelectedViewPorts and the view port drop-down call it): offers the views of the row's
		// drawing as its view ports; the views of each drawing's sheet are read once and kept in the options.
		private void LoadViewPorts(PageModel.DrawingRow row)
		{
			// Rows built from uploaded sheets alone have no drawing, so their view port list is
			// left unchanged.
			if (row.DrawingObject == null)
			{
				return;
			}
			List<View> views;
			if (!Options.ViewsByDrawing.TryGetValue(row.DrawingObject, out views))
			{
				views = new List<View>();
				DrawingObjectEnumerator sheetViews = row.DrawingObject.GetSheet().GetViews();
				while (sheetViews.MoveNext())
				{
					View view = sheetViews.Current as View;
					if (view != null)
					{
						views.Add(view);
					}
				}
				Options.ViewsByDrawing[row.DrawingObject] = views;
			}
			// AssignViewPorts keeps the row's current view port index.
			GetModel().AssignViewPorts(views, ref row);
		}

		public void OnDeactivated()
		{
		}

		public void Proceed()
		{
			// Without a subscriber, nothing is validated or written.
			if (Proceeded == null)
			{
				return;
			}
			List<PageModel.DrawingRow> outdatedRows = new List<PageModel.DrawingRow>();
			List<SheetUpload> uploads = new List<SheetUpload>();
			foreach (PageModel.DrawingRow item in GetModel().List.Where((PageModel.DrawingRow row) => row.IsSelected))
			{
				if (item.DrawingObject.UpToDateStatus != DrawingUpToDateStatus.DrawingIsUpToDate)
				{
					outdatedRows.Add(item);
				}
				// One invalid name aborts the whole step. Out-of-date drawings only produce a
				// warning afterwards.
				if (NameValidator.HasInvalidCharacters(item.Name))
				{
					MessageBox.Show(StringTable.GetString(1609458182) + item.Name + StringTable.GetString(1609458287), StringTable.GetString(1609458336));
					return;
				}
				SheetUpload upload = new SheetUpload();
				upload.Index = item.DrawingID;
				upload.EntryType = item.ExternalID;
				upload.Guid = BasePointHelper.ComputeKeyedHash(item.ExternalID, Options.GetContentBytes());
				// Index 0 yields the "(None)" entry, so the upload gets a null View.
				upload.View = item.ViewPorts[item.SelectedViewPortIndex].View;
				upload.Change = item.Action;
				upload.Name = item.Name;
				upload.Code = item.SheetNumber;
				upload.Drawing = item.DrawingObject;
				uploads.Add(upload);
			}
			if (outdatedRows.Count > 0)
			{
				StringBuilder message = new StringBuilder();
				outdatedRows.ForEach(delegate(PageModel.DrawingRow row)
				{
					message.Append(row.DrawingObject.Mark + "MBOM data is out of date for the drawing \"" + row.Name + "\"\n");
				});
				MessageBox.Show(string.Format("MBOM data is out of date for {0} drawings.\n", message));
				outdatedRows.Clear();
			}
			// Upload entries are replaced on every Proceed. Tags are replaced only when earlier
			// uploads exist.
			GetModel().Options.Entries = uploads;
			if (GetModel().ExistingUploads != null && GetModel().ExistingUploads.Count > 0)
			{
				GetModel().Options.Tags = GetModel().ExistingUploads;
			}
			if (GetModel().Options.IncludeBolts)
			{
				ChangeSummary.UploadClient client = GetModel().Options.CreateIdentity();
				SiteRestrictions siteRestrictions = client.GetSiteRestrictions(GetModel().Options.DrawingCounter, GetModel().Options.PartCounter);
				// A missing restriction answer or an exceeded drawing limit stops the step before
				// Proceeded is raised.
				if (siteRestrictions == null)
				{
					MessageBox.Show("Unable to check site restrictions.");
					return;
				}
				string restrictionMessage;
				if (UploadChecks.ExceedsDrawingLimit(GetModel().Options, siteRestrictions, out restrictionMessage))
				{
					System.Windows.Forms.MessageBox.Show(restrictionMessage);
					return;
				}
			}
			// The header is rewritten from the model just before Proceeded, so the values last
			// shown on the page win.
			DrawingProperties drawingProperties = GetModel().Options.Header;
			drawingProperties.Revision = GetModel().ConstantDisciplineValue;
			drawingProperties.Title = GetModel().DisciplineName;
			drawingProperties.Owner = GetModel().SubDisciplineName;
			Proceeded();
		}

		public void QueueReload()
		{
			// LoadDrawings runs on the thread pool. It ignores the Dispatcher passed as state.
			ThreadPool.QueueUserWorkItem(GetModel().LoadDrawings, Dispatcher);
		}

		public void BeginLoad()
		{
			// Clearing the list first empties the grid and hides the sheet number column until the
			// reload assigns new rows.
			GetModel().List = null;
			QueueReload();
		}

		private void OnRowCheckBoxClick(object sender, RoutedEventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (checkBox == null || !checkBox.IsChecked.HasValue)
			{
				return;
			}
			// The clicked checkbox's state is applied to every grid-selected row, not just the
			// clicked one.
			foreach (object selectedItem in DrawingsGrid.SelectedItems)
			{
				PageModel.DrawingRow row = selectedItem as PageModel.DrawingRow;
				if (row != null)
				{
					row.IsSelected = checkBox.IsChecked.Value;
					if (row.IsSelected && row.ViewPorts == null)
					{
						// A newly marked row without view ports gets only "(None)", so Proceed can
						// index ViewPorts at 0.
						GetModel().AssignViewPorts(new List<View>(), ref row);
					}
				}
			}
			// Next is recomputed on a thread-pool thread; the posted event brings the result back
			// to the page's context.
			ThreadPool.QueueUserWorkItem(GetModel().UpdateNextEnabled);
		}

		private void OnViewPortDropDownOpened(object sender, EventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (comboBox == null)
			{
				return;
			}
			PageModel.DrawingRow row = comboBox.DataContext as PageModel.DrawingRow;
			if (row == null)
			{
				return;
			}
			// The row of the opened drop-down is loaded even if it is outside the grid selection.
			// Then every marked row in the selection is loaded.
			if (!DrawingsGrid.SelectedItems.Contains(row))
			{
				LoadViewPorts(row);
			}
			LoadSelectedViewPorts(DrawingsGrid.SelectedItems);
		}
	}
}
