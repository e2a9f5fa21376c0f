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
	// The page is the drawing step of the App.Wizard export wizard (its options are App.Wizard.DrawingExport): its page
	// interface, marker, done handler, view model and row bases and its CAD-service client under the built names.
	using lx = App.Wizard.IExportStep;
	using bp = App.Wizard.IChangeNotifier;
	using cz = App.Wizard.ChangedHandler;
	using gx = ViewModelBase;
	using yr = App.Wizard.NamedItemBase;
	using ahg = ChangeSummary.UploadClient;
	using DrawingExportSettings = ChangeSummary.UploadClient.DrawingExportSettings;
	using ViewFragment = ChangeSummary.UploadClient.ViewFragment;
	using SiteRestrictions = ChangeSummary.UploadClient.SiteRestrictions;

	public sealed partial class dje_qQKMU8C29MMC32QU9KLKBUQR29JVUEDG5NQWLS3SXSSG75DK2XH2ZGBJK3BR7UF59BEZB5WF8N82D3S2XSE6V7Q2LYYPMLPCHMMRV6AQ_ejd : UserControl, lx, bp
	{
		public sealed class arq : gx, bp
		{
			public sealed class arr : yr
			{
				private string name;

				public double? ldk;

				public View ldl;

				public string gci;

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

			public sealed class ars : yr
			{
				private bool isSelected;

				public Drawing ldn;

				private int selectedViewPortIndex;

				private string discipline;

				private string subDiscipline;

				private string name;

				private string title1;

				private string lastUpload;

				private string sheetNumber;

				private List<arr> viewPorts;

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

				public List<arr> ViewPorts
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

			private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

			private BindableList<ars> list;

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

			private static int? staticLastBuildingModelID;

			private ExportOptions options;

			internal List<string> ldc = new List<string>();

			private Dictionary<string, string> existingUploads;

			public Visibility WarningTextVisibility
			{
				get
				{
					if (List != null && List.Any((ars row) => row.IsSelected && string.IsNullOrWhiteSpace(row.Name)))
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

			public BindableList<ars> List
			{
				get
				{
					return list;
				}
				set
				{
					list = value;
					OnPropertyChanged("List");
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
						return List.Any((ars row) => !string.IsNullOrEmpty(row.SheetNumber));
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

			public arq()
			{
				StaticLastBuildingModelID = -1;
			}

			public void ldd(EventHandler handler)
			{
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

			public void lde(EventHandler handler)
			{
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

			public void ldf(List<View> views, ref ars row)
			{
				int selectedViewPortIndex = row.SelectedViewPortIndex;
				views = views.OrderBy((View sortedView) => sortedView.Name).ToList();
				arr noneViewPort = new arr
				{
					Name = "(None)",
					ldl = null
				};
				noneViewPort.ldk = null;
				List<arr> viewPorts = new List<arr>();
				foreach (View view in views)
				{
					if (TeklaHelpers.IsPlanarView(view))
					{
						double? originZ = view.ViewCoordinateSystem.Origin.Z;
						string viewName;
						if (string.IsNullOrWhiteSpace(view.Name))
						{
							string prefix = "View";
							View.ViewTypes viewType = view.ViewType;
							viewName = prefix + viewType.ToString();
						}
						else
						{
							viewName = view.Name;
						}
						viewPorts.Add(new arr
						{
							Name = viewName,
							gci = view.GetIdentifier().GUID.ToString(),
							ldl = view,
							ldk = originZ
						});
					}
				}
				viewPorts = viewPorts.OrderBy((arr viewPort) => viewPort.Name).ToList();
				viewPorts.Insert(0, noneViewPort);
				row.ViewPorts = viewPorts;
				row.SelectedViewPortIndex = selectedViewPortIndex;
			}

			internal void __n84392261bf098cf77336d82a(object state)
			{
				NextEnabled = false;
				Dictionary<string, string> uploadedNames = new Dictionary<string, string>();
				Dictionary<string, ViewFragment> uploadedSheets = new Dictionary<string, ViewFragment>();
				string geometrySelection = string.Empty;
				List<Drawing> drawings = Options.GetDrawings();
				ahg client = Options.CreateIdentity();
				try
				{
					DrawingExportSettings settings = client.GetDrawingExportSettings(Options.DrawingCounter, Options.PartCounter);
					foreach (ViewFragment sheetFragment in settings.Sheets)
					{
						if (drawings.All((Drawing drawing) => drawing.GetIdentifier().GUID.ToString() != sheetFragment.ExternalID))
						{
							Dialogs.GetInstance().Log("Skipping upload of sheet \"" + sheetFragment.SheetName + "\" because the model contains drawing with GUID " + sheetFragment.ExternalID + ". Please run placement check and sheet numbering update before upload.", null, false, false);
							continue;
						}
						uploadedNames[sheetFragment.ExternalID] = sheetFragment.SheetName;
						uploadedSheets[sheetFragment.ExternalID] = sheetFragment;
					}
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
					if (StaticLastBuildingModelID != Options.PartCounter)
					{
						StaticLastBuildingModelID = Options.PartCounter;
						Options.LoadFromXml(geometrySelection);
					}
					LastBuildingModelID = Options.PartCounter;
					DrawingProperties drawingProperties = Options.Header;
					List<ars> rows = new List<ars>();
					ldc = BasePointHelper.GetPropertyNames(typeof(Drawing));
					IEnumerable<string> parameterNames = ldc.Select(st.eth);
					List<string> parameters = new List<string>
					{
						""
					};
					parameters.AddRange(parameterNames);
					DrawingParameters = parameters;
					int parameterOffset = DrawingParameters.Count - ldc.Count;
					parameters = new List<string>
					{
						"(None)"
					};
					parameters.AddRange(parameterNames);
					DrawingParametersMain = parameters;
					int mainParameterOffset = DrawingParametersMain.Count - ldc.Count;
					ConstantDisciplineValue = drawingProperties.Revision;
					DisciplineName = drawingProperties.Title;
					SubDisciplineName = drawingProperties.Owner;
					ConstantDisciplineVisible = DisciplineIndex == 0;
					Dictionary<string, ars> selectedRows = new Dictionary<string, ars>();
					if (List != null)
					{
						foreach (ars item in List)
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
						ars row = new ars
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
							ldn = drawing
						};
						string alternateId = BasePointHelper.ComputeKeyedHash(row.ExternalID, Options.GetContentBytes());
						ViewFragment uploadedSheet;
						if (uploadedSheets.TryGetValue(row.ExternalID, out uploadedSheet))
						{
							DateTime uploadedDate = uploadedSheet.UploadedDate;
							uploadedDate = uploadedDate.ToLocalTime();
							row.LastUpload = uploadedDate.ToString("yyyy-MM-dd HH:mm");
						}
						row.ActionList = new List<UploadAction>();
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
						uploadedSheets.Remove(row.ExternalID);
						uploadedSheets.Remove(alternateId);
						rows.Add(row);
						foreach (string parameterName in parameterNames)
						{
							if (parameterName == DrawingParametersMain[DisciplineIndex])
							{
								row.Discipline = BasePointHelper.GetPropertyText(drawing, ldc[DisciplineIndex - mainParameterOffset]);
							}
							if (parameterName == DrawingParameters[SubDisciplineIndex])
							{
								row.SubDiscipline = BasePointHelper.GetPropertyText(drawing, ldc[SubDisciplineIndex - parameterOffset]);
							}
						}
					}
					foreach (ViewFragment orphanSheet in uploadedSheets.Values)
					{
						ars orphanRow = new ars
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
					rows.Sort((ars first, ars second) => second.IsSelected.CompareTo(first.IsSelected));
					List = new BindableList<ars>(rows);
					ldh(null);
					ExistingUploads = uploadedNames;
				}
				catch (Exception ex)
				{
					ErrorReporter.Report(ex, client);
				}
			}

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

			internal void ldh(object state)
			{
				OnPropertyChanged("WarningTextVisibility");
				if (WarningTextVisibility == Visibility.Visible)
				{
					NextEnabled = false;
					return;
				}
				NextEnabled = List != null && List.Any((ars row) => row.IsSelected);
			}
		}

		public event cz dje_qSBCKEPDVG2LPXLMGX4QFUNRAFA_ejd;

		public event EventHandler dje_qLFKHQWTEGVXH7KDF3BLAC7ZWES_ejd;

		public string Title => StringTable.GetString(1609458205);

		public bool NextEnabled => lcb().NextEnabled;

		[SpecialName]
		public bool IsSkipped() => !lcb().Options.IncludeBolts;

		public dje_qQKMU8C29MMC32QU9KLKBUQR29JVUEDG5NQWLS3SXSSG75DK2XH2ZGBJK3BR7UF59BEZB5WF8N82D3S2XSE6V7Q2LYYPMLPCHMMRV6AQ_ejd()
		{
			InitializeComponent();
			lcc(new arq());
			lcb().ldd(delegate(object sender, EventArgs e)
			{
				dje_qLFKHQWTEGVXH7KDF3BLAC7ZWES_ejd?.Invoke(sender, e);
			});
		}

		private void OnParameterSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (e.AddedItems.Count < 1 || comboBox == null)
			{
				return;
			}
			bool changed = false;
			string stageName = e.AddedItems.Count == 0 || comboBox.SelectedIndex == 0 ? null : e.AddedItems[0].ToString();
			DrawingProperties drawingProperties = lcb().Options.Header;
			if (comboBox == DisciplineComboBox)
			{
				if (comboBox.SelectedIndex == 0 || stageName == null)
				{
					stageName = null;
				}
				lcb().ConstantDisciplineVisible = comboBox.SelectedIndex == 0;
				if (!lcb().ConstantDisciplineVisible)
				{
					lcb().ConstantDisciplineValue = null;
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
				drawingProperties.Revision = lcb().ConstantDisciplineValue;
			}
			if (changed)
			{
				lcf();
			}
		}

		public ExportOptions Options
		{
			get
			{
				return lcb().Options;
			}
			set
			{
				lcb().Options = value;
			}
		}

		public void OnActivated()
		{
		}

		public arq lcb()
		{
			return (arq)base.DataContext;
		}

		public void lcc(arq viewModel)
		{
			base.DataContext = viewModel;
		}

		private void LoadSelectedViewPorts(IList items)
		{
			foreach (object item in items)
			{
				arq.ars row = item as arq.ars;
				if (row == null)
				{
					continue;
				}
				if (row.IsSelected)
				{
					lcd(row);
				}
			}
		}

		// Lost in decompilation (LoadSelectedViewPorts and the view port drop-down call it): offers the views of the row's
		// drawing as its view ports; the views of each drawing's sheet are read once and kept in the options.
		private void lcd(arq.ars row)
		{
			if (row.ldn == null)
			{
				return;
			}
			List<View> views;
			if (!Options.ViewsByDrawing.TryGetValue(row.ldn, out views))
			{
				views = new List<View>();
				DrawingObjectEnumerator sheetViews = row.ldn.GetSheet().GetViews();
				while (sheetViews.MoveNext())
				{
					View view = sheetViews.Current as View;
					if (view != null)
					{
						views.Add(view);
					}
				}
				Options.ViewsByDrawing[row.ldn] = views;
			}
			lcb().ldf(views, ref row);
		}

		public void OnDeactivated()
		{
		}

		public void Proceed()
		{
			if (dje_qSBCKEPDVG2LPXLMGX4QFUNRAFA_ejd == null)
			{
				return;
			}
			List<arq.ars> outdatedRows = new List<arq.ars>();
			List<SheetUpload> uploads = new List<SheetUpload>();
			foreach (arq.ars item in lcb().List.Where((arq.ars row) => row.IsSelected))
			{
				if (item.ldn.UpToDateStatus != DrawingUpToDateStatus.DrawingIsUpToDate)
				{
					outdatedRows.Add(item);
				}
				if (rl.enj(item.Name))
				{
					MessageBox.Show(StringTable.GetString(1609458182) + item.Name + StringTable.GetString(1609458287), StringTable.GetString(1609458336));
					return;
				}
				SheetUpload upload = new SheetUpload();
				upload.Index = item.DrawingID;
				upload.EntryType = item.ExternalID;
				upload.Guid = BasePointHelper.ComputeKeyedHash(item.ExternalID, Options.GetContentBytes());
				upload.View = item.ViewPorts[item.SelectedViewPortIndex].ldl;
				upload.Change = item.Action;
				upload.Name = item.Name;
				upload.Code = item.SheetNumber;
				upload.Drawing = item.ldn;
				uploads.Add(upload);
			}
			if (outdatedRows.Count > 0)
			{
				StringBuilder message = new StringBuilder();
				outdatedRows.ForEach(delegate(arq.ars row)
				{
					message.Append(row.ldn.Mark + "MBOM data is out of date for the drawing \"" + row.Name + "\"\n");
				});
				MessageBox.Show(string.Format("MBOM data is out of date for {0} drawings.\n", message));
				outdatedRows.Clear();
			}
			lcb().Options.Entries = uploads;
			if (lcb().ExistingUploads != null && lcb().ExistingUploads.Count > 0)
			{
				lcb().Options.Tags = lcb().ExistingUploads;
			}
			if (lcb().Options.IncludeBolts)
			{
				ahg client = lcb().Options.CreateIdentity();
				SiteRestrictions siteRestrictions = client.GetSiteRestrictions(lcb().Options.DrawingCounter, lcb().Options.PartCounter);
				if (siteRestrictions == null)
				{
					MessageBox.Show("Unable to check site restrictions.");
					return;
				}
				string restrictionMessage;
				if (akk.ixw(lcb().Options, siteRestrictions, out restrictionMessage))
				{
					System.Windows.Forms.MessageBox.Show(restrictionMessage);
					return;
				}
			}
			DrawingProperties drawingProperties = lcb().Options.Header;
			drawingProperties.Revision = lcb().ConstantDisciplineValue;
			drawingProperties.Title = lcb().DisciplineName;
			drawingProperties.Owner = lcb().SubDisciplineName;
			dje_qSBCKEPDVG2LPXLMGX4QFUNRAFA_ejd();
		}

		public void lcf()
		{
			ThreadPool.QueueUserWorkItem(lcb().__n84392261bf098cf77336d82a, Dispatcher);
		}

		public void BeginLoad()
		{
			lcb().List = null;
			lcf();
		}

		private void OnRowCheckBoxClick(object sender, RoutedEventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (checkBox == null || !checkBox.IsChecked.HasValue)
			{
				return;
			}
			foreach (object selectedItem in DrawingsGrid.SelectedItems)
			{
				arq.ars row = selectedItem as arq.ars;
				if (row != null)
				{
					row.IsSelected = checkBox.IsChecked.Value;
					if (row.IsSelected && row.ViewPorts == null)
					{
						lcb().ldf(new List<View>(), ref row);
					}
				}
			}
			ThreadPool.QueueUserWorkItem(lcb().ldh);
		}

		private void OnViewPortDropDownOpened(object sender, EventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (comboBox == null)
			{
				return;
			}
			arq.ars row = comboBox.DataContext as arq.ars;
			if (row == null)
			{
				return;
			}
			if (!DrawingsGrid.SelectedItems.Contains(row))
			{
				lcd(row);
			}
			LoadSelectedViewPorts(DrawingsGrid.SelectedItems);
		}
	}
}
