/*
 * A WPF control that walks the user through choosing a site, then a building, then a model file
 * from a remote client, and writes those choices into a shared options object. The constructor
 * installs a nested view model as DataContext, and each list is filled on a thread-pool thread by
 * that view model. Selection handlers clear everything below the changed level and queue the next
 * loader. Each loader builds a list with at most one leading non-data entry, then preselects an
 * item from previously stored export settings. Options must be assigned before any loader runs,
 * because every loader obtains its client from Options.qwf().
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Calbedex.Plugins.Core.Config;

namespace a
{
	public sealed partial class UploadTargetView : UserControl, asa, re
	{
		/// <summary>
		/// In design mode no view model is created, so no remote calls run inside the designer.
		/// Otherwise the view model's NextEnabled change notification is forwarded to this
		/// control's own event with the same sender and arguments.
		/// </summary>
		public UploadTargetView()
		{
			this.InitializeComponent();
			bool inDesignMode = DesignerProperties.GetIsInDesignMode(this);
			if (!inDesignMode)
			{
				UploadTargetView.UploadTargetViewModel viewModel = new UploadTargetView.UploadTargetViewModel();
				this.DataContext = viewModel;
				this.GetViewModel().AddNextEnabledChanged(delegate(object sender, EventArgs e)
				{
					bool hasHandlers = this.dje_q2P46BVWJYCQWR3TEWHA8JF3J23_ejd != null;
					if (hasHandlers)
					{
						this.dje_q2P46BVWJYCQWR3TEWHA8JF3J23_ejd(sender, e);
					}
				});
			}
		}

		/// <summary>
		/// The setter does nothing while DataContext holds no view model, as in design mode.
		/// </summary>
		public dje_qVLAPM2WQJ8C8TRRZZ9RD2R5UW6R9ZW48P3BV8Y7ZDBKHC5SJJF6RUC9JZW7B5RU2KCVHDC5H4F2BJZK6KV4FEK5PJH39DBUBLV27X4Q_ejd Options
		{
			get
			{
				return this.GetViewModel().Options;
			}
			set
			{
				bool hasViewModel = this.GetViewModel() != null;
				if (hasViewModel)
				{
					this.GetViewModel().Options = value;
				}
			}
		}

		public event acv dje_qR76RLRXX4FUEMBR9D7QQTETSES_ejd;

		/// <summary>
		/// Raised, through the handler added in the constructor, every time the view model's
		/// NextEnabled value flips.
		/// </summary>
		public event EventHandler dje_q2P46BVWJYCQWR3TEWHA8JF3J23_ejd;

		public void __n396e93f308465586f818da94()
		{
		}

		public string Title
		{
			get
			{
				return StringTable.GetString(-995974818);
			}
		}

		/// <summary>
		/// Returns null when DataContext is null; a DataContext of any other type makes the cast
		/// throw InvalidCastException.
		/// </summary>
		public UploadTargetView.UploadTargetViewModel GetViewModel()
		{
			return (UploadTargetView.UploadTargetViewModel)base.DataContext;
		}

		public void SetViewModel(UploadTargetView.UploadTargetViewModel viewModel)
		{
			this.DataContext = viewModel;
		}

		public bool NextEnabled
		{
			get
			{
				return this.GetViewModel().NextEnabled;
			}
		}

		public bool __n9df4650bb9d52012a6a8989a()
		{
			return this.stateFlag;
		}

		public void __n42b55065104c81b24f4c4d7d()
		{
		}

		/// <summary>
		/// Commits the current selection and does nothing unless a handler is attached. It expects
		/// SelectedSite, SelectedBuilding and SelectedModelItem to hold iw, avt and aux instances.
		/// Every abort path returns before the event is raised.
		/// </summary>
		public void __n49eba27dc9cf5bc072d436e7()
		{
			bool hasHandlers = this.dje_qR76RLRXX4FUEMBR9D7QQTETSES_ejd != null;
			if (hasHandlers)
			{
				int siteId = ((iw)this.GetViewModel().SelectedSite).rss;
				string siteName = ((iw)this.GetViewModel().SelectedSite).rsv;
				int siteProjectId = ((iw)this.GetViewModel().SelectedSite).rsu;
				int buildingId = ((avt)this.GetViewModel().SelectedBuilding).luz();
				int buildingProjectId = ((avt)this.GetViewModel().SelectedBuilding).lvb();
				aux modelItem = (aux)this.GetViewModel().SelectedModelItem;
				acc file = modelItem.__nc06f057ad7fb2ea0a99ff182();
				// fileId is 0 when the chosen entry has no source file, for example an entry built
				// with only a FileName.
				int fileId = (file == null) ? 0 : file.__nc38c4a782ccb26a261dd70ab();
				acc selectedFile = modelItem.__nc06f057ad7fb2ea0a99ff182();
				string remoteModelId = (selectedFile == null) ? null : selectedFile.idn()?.mij();
				// A remote file that already carries a different model identifier than the local
				// model stops the commit before any Options field is written.
				if (remoteModelId != null && remoteModelId != this.GetViewModel().ModelIdentifier)
				{
					MessageBox.Show(StringTable.GetString(-995974793));
					return;
				}
				bbk client = this.GetViewModel().Options.qwf();
				agx uploadInfo;
				// With Options.quv set, no service call is made; the empty info has its
				// confirmation flag false, so the prompt below is skipped.
				if (this.GetViewModel().Options.quv)
				{
					agx emptyInfo = new agx();
					emptyInfo.jbi(string.Empty);
					emptyInfo.jbk(false);
					emptyInfo.jbm(string.Empty);
					emptyInfo.Title = string.Empty;
					uploadInfo = emptyInfo;
				}
				else
				{
					uploadInfo = client.__n8192c994901708b08ac524f3(siteId, buildingId, new int?(fileId), this.GetViewModel().ModelIdentifier, this.GetViewModel().ModelFileName);
				}
				// A null reply from the client is reported through axc, and the commit stops.
				if (uploadInfo == null)
				{
					axc.axe error = axc.mdr(StringTable.GetString(-995975027), null);
					axc.mec(error, null);
					return;
				}
				string revisionId = uploadInfo.jbh();
				// A revision id that is empty or only whitespace becomes null, so the next line
				// generates a fresh GUID. For example, "  " gives quy = null and qvs = a new GUID
				// string.
				if (revisionId != null && revisionId.Trim() == string.Empty)
				{
					revisionId = null;
				}
				string uploadId = revisionId ?? Guid.NewGuid().ToString();
				ayo buildingFile = client.__n6773b9ee73d3f91533425f3f(buildingId, new int?(fileId));
				// The null-conditional chain copies the value into Options only when every link is
				// non-null.
				if (buildingFile.mqt()?.idn()?.mil() != null)
				{
					this.Options.qws(buildingFile.mqt().idn().mil());
				}
				// Answering No here returns before any Options field has been written.
				if (uploadInfo.jbj())
				{
					MessageBoxResult answer = MessageBox.Show(uploadInfo.jbl(), uploadInfo.Title, MessageBoxButton.YesNo);
					if (answer == MessageBoxResult.No)
					{
						return;
					}
				}
				// From here Options is modified in place. A later failure at the lx.elt or lh step
				// returns after these writes, and they stay in Options.
				this.Options.qvl = siteId;
				this.Options.qvr = siteName;
				this.Options.qvm = siteProjectId;
				this.Options.qvn = buildingId;
				this.Options.qvo = buildingProjectId;
				this.Options.qvp = fileId;
				this.Options.quy = revisionId;
				this.Options.quz = remoteModelId;
				this.Options.quj = modelItem.__n887562f9c40d1e88efd8d36c();
				// lx.elt is optional. When it is present it receives the site's project id and
				// supplies qux, and any exception from either call aborts the commit.
				if (lx.elt != null)
				{
					try
					{
						lx.elt.__n11137a823e8bfdf50ab5eb0f(siteProjectId);
						this.Options.qux = lx.elt.__n161b55d31e25bf0111f7c0fd();
					}
					catch (Exception)
					{
						MessageBox.Show(StringTable.GetString(-995974989));
						return;
					}
				}
				// The lh call is made only when qux is non-blank. Its exceptions are mapped to
				// messages by type: lh.lj shows its own message, lh.li and any other exception
				// show fixed strings.
				if (!string.IsNullOrWhiteSpace(this.Options.qux))
				{
					try
					{
						lh connection = new lh(this.Options.quw, default(amx), this.Options.qux);
						this.Options.qva = connection.byl(siteProjectId, new int?(fileId));
					}
					catch (Exception ex)
					{
						if (ex is lh.lj)
						{
							MessageBox.Show(ex.Message);
						}
						else if (ex is lh.li)
						{
							MessageBox.Show(StringTable.GetString(-995891573));
						}
						else
						{
							MessageBox.Show(StringTable.GetString(-995975027));
						}
						return;
					}
				}
				// qvs is written last, just before the event, so subscribers see every field
				// filled in.
				this.Options.qvs = uploadId;
				this.dje_qR76RLRXX4FUEMBR9D7QQTETSES_ejd();
			}
		}

		/// <summary>
		/// Empties and disables the site list first, then queues the view model's site loader. The
		/// Dispatcher passed as state is not read by the loader.
		/// </summary>
		public void __n2b331fa839334a5a9e3a3aa8()
		{
			this.GetViewModel().Sites = new List<object>();
			this.GetViewModel().SitesEnabled = false;
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().__n2b331fa839334a5a9e3a3aa8), base.Dispatcher);
		}

		/// <summary>
		/// Re-raises MessageRaised with this control as the sender in place of the original sender.
		/// </summary>
		protected void __nac14ea65151331cefcce571c(object sender, UploadTargetView.MessageEventArgs e)
		{
			EventHandler<UploadTargetView.MessageEventArgs> eventHandler = this.MessageRaised;
			if (eventHandler != null)
			{
				eventHandler(this, e);
			}
		}

		/// <summary>
		/// Lower lists are cleared and Next is disabled before the asynchronous load, so items from
		/// the previous site cannot be committed while the load runs.
		/// </summary>
		private void SiteSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.GetViewModel().Buildings = new List<avt>();
			this.GetViewModel().BuildingsEnabled = false;
			this.GetViewModel().BuildingModels = new List<aux>();
			this.GetViewModel().BuildingModelsEnabled = false;
			this.GetViewModel().NextEnabled = false;
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().LoadBuildings));
		}

		/// <summary>
		/// Besides clearing the model list, this resets Options.qwe, so that value does not carry
		/// over from the previous building.
		/// </summary>
		private void BuildingSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.GetViewModel().BuildingModels = new List<aux>();
			this.GetViewModel().BuildingModelsEnabled = false;
			Options.qwe = false;
			this.GetViewModel().NextEnabled = false;
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().LoadBuildingModels));
		}

		/// <summary>
		/// A pure deselection, with no added items, leaves the export settings as they are.
		/// </summary>
		private void ModelSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			bool hasAddedItems = e.AddedItems.Count > 0;
			if (hasAddedItems)
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.GetViewModel().UpdateExportSettings));
			}
		}

		private void HelpLinkClicked(object sender, RoutedEventArgs e)
		{
			Process.Start(StringTable.GetString(-995975066));
		}

		/// <summary>
		/// Stores UseNewUpload = true in the user configuration before calling the callback, so the
		/// setting is saved even when no handler is attached.
		/// </summary>
		private void UseNewUploadClicked(object sender, RoutedEventArgs e)
		{
			UserConfig.SetProperty<bool>(config => config.UseNewUpload, true);
			bool hasHandler = this.UseNewUploadRequested != null;
			if (hasHandler)
			{
				this.UseNewUploadRequested();
			}
		}

		private readonly bool stateFlag;

		public Action UseNewUploadRequested;

		public EventHandler<UploadTargetView.MessageEventArgs> MessageRaised;

		public sealed class MessageEventArgs : EventArgs
		{
			public string Message
			{
				get
				{
					return this.message;
				}
				set
				{
					this.message = value;
				}
			}

			private string message;
		}

		/// <summary>
		/// Holds the list and selection state bound by the view. Its setters raise change
		/// notifications only when the value differs by reference or value, so callers assign a new
		/// list rather than mutate the current one.
		/// </summary>
		public sealed class UploadTargetViewModel : uf, re
		{
			/// <summary>
			/// Adds the handler without a lock: the combined delegate is swapped in only if the
			/// field still holds the value just read, otherwise the loop retries with the newer
			/// value.
			/// </summary>
			public void AddNextEnabledChanged(EventHandler handler)
			{
				EventHandler current = this.nextEnabledChanged;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
					current = Interlocked.CompareExchange<EventHandler>(ref this.nextEnabledChanged, combined, previous);
				}
				while (current != previous);
			}

			/// <summary>
			/// Same compare-and-swap loop as the add method, using Delegate.Remove; removing a
			/// handler that is not present leaves the field as it was.
			/// </summary>
			public void RemoveNextEnabledChanged(EventHandler handler)
			{
				EventHandler current = this.nextEnabledChanged;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler remaining = (EventHandler)Delegate.Remove(previous, handler);
					current = Interlocked.CompareExchange<EventHandler>(ref this.nextEnabledChanged, remaining, previous);
				}
				while (current != previous);
			}

			public dje_qVLAPM2WQJ8C8TRRZZ9RD2R5UW6R9ZW48P3BV8Y7ZDBKHC5SJJF6RUC9JZW7B5RU2KCVHDC5H4F2BJZK6KV4FEK5PJH39DBUBLV27X4Q_ejd Options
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

			public List<object> Sites
			{
				get
				{
					return this.sites;
				}
				set
				{
					bool unchanged = this.sites == value;
					if (!unchanged)
					{
						this.sites = value;
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967100));
					}
				}
			}

			public string AccountRestrictions
			{
				get
				{
					return this.accountRestrictions;
				}
				set
				{
					bool unchanged = this.accountRestrictions == value;
					if (!unchanged)
					{
						this.accountRestrictions = value;
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967088));
					}
				}
			}

			public List<avt> Buildings
			{
				get
				{
					return this.buildings;
				}
				set
				{
					bool unchanged = this.buildings == value;
					if (!unchanged)
					{
						this.buildings = value;
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967062));
					}
				}
			}

			public List<aux> BuildingModels
			{
				get
				{
					return this.buildingModels;
				}
				set
				{
					bool unchanged = this.buildingModels == value;
					if (!unchanged)
					{
						this.buildingModels = value;
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967046));
					}
				}
			}

			public bool SitesEnabled
			{
				get
				{
					return this.sitesEnabled;
				}
				set
				{
					bool unchanged = this.sitesEnabled == value;
					if (!unchanged)
					{
						this.sitesEnabled = value;
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967153));
					}
				}
			}

			public bool BuildingsEnabled
			{
				get
				{
					return this.buildingsEnabled;
				}
				set
				{
					bool unchanged = this.buildingsEnabled == value;
					if (!unchanged)
					{
						this.buildingsEnabled = value;
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967134));
					}
				}
			}

			public bool BuildingModelsEnabled
			{
				get
				{
					return this.buildingModelsEnabled;
				}
				set
				{
					bool unchanged = this.buildingModelsEnabled == value;
					if (!unchanged)
					{
						this.buildingModelsEnabled = value;
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967111));
					}
				}
			}

			/// <summary>
			/// Casting to object forces a reference comparison, even if avi defines its own ==
			/// operator.
			/// </summary>
			public avi ExportSettings
			{
				get
				{
					return this.exportSettings;
				}
				set
				{
					bool unchanged = (object)this.exportSettings == (object)value;
					if (!unchanged)
					{
						this.exportSettings = value;
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967211));
					}
				}
			}

			/// <summary>
			/// The setter is called from pool threads, for example by UpdateExportSettings.
			/// Handlers are therefore posted through asyncOperation and run on the synchronization
			/// context captured when the view model was built. They receive null for both sender
			/// and arguments.
			/// </summary>
			public bool NextEnabled
			{
				get
				{
					return this.nextEnabled;
				}
				set
				{
					bool unchanged = this.nextEnabled == value;
					if (!unchanged)
					{
						this.nextEnabled = value;
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967190));
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967178));
						this.asyncOperation.Post(delegate(object state)
						{
							EventHandler handler = this.nextEnabledChanged;
							if (handler != null)
							{
								handler(null, null);
							}
						}, null);
					}
				}
			}

			public object SelectedSite
			{
				get
				{
					return this.selectedSite;
				}
				set
				{
					bool unchanged = this.selectedSite == value;
					if (!unchanged)
					{
						this.selectedSite = value;
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967288));
					}
				}
			}

			public object SelectedBuilding
			{
				get
				{
					return this.selectedBuilding;
				}
				set
				{
					bool unchanged = this.selectedBuilding == value;
					if (!unchanged)
					{
						this.selectedBuilding = value;
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967269));
					}
				}
			}

			public object SelectedModelItem
			{
				get
				{
					return this.selectedModelItem;
				}
				set
				{
					bool unchanged = this.selectedModelItem == value;
					if (!unchanged)
					{
						this.selectedModelItem = value;
						// A change of model selection notifies two property names, so two bound
						// values refresh together.
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967246));
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967350));
					}
				}
			}

			public string Message
			{
				get
				{
					return this.message;
				}
				set
				{
					bool unchanged = this.message == value;
					if (!unchanged)
					{
						this.message = value;
						this.__n9b606692e4c7bc86099ee004(StringTable.GetString(-995967332));
					}
				}
			}

			/// <summary>
			/// Loads the site list on a pool thread and ignores its state argument. ModelIdentifier
			/// and ModelFileName are taken from Options here, and later loaders and the commit rely
			/// on them. Whatever fails, SitesEnabled ends up true.
			/// </summary>
			internal override void __n2b331fa839334a5a9e3a3aa8(object state)
			{
				avi settings = null;
				this.ModelIdentifier = Options.qug;
				this.ModelFileName = acf.ief(Options.quf);
				bbk client = Options.qwf();
				try
				{
					try
					{
						// Settings are requested with site id 0 and file id 0. A failure leaves
						// settings null, which disables the preselection below.
						settings = client.__n5b11f934cc3ee13995893d42(0, this.ModelIdentifier, this.ModelFileName, 0);
					}
					catch (Exception)
					{
					}
					this.ExportSettings = settings;
					List<object> siteItems = new List<object>();
					try
					{
						List<iw> loadedSites = client.__na05a9f610090c234cb9c7ecc();
						// More than one site gets a prompt entry first, no site gets a single
						// message entry, and exactly one site gets no extra entry, so that site
						// becomes item 0. A failed load leaves only an error entry, so the list is
						// never empty when item 0 is read.
						bool manySites = loadedSites.Count > 1;
						if (manySites)
						{
							siteItems.Add(new ny<string>(StringTable.GetString(-995967318)));
						}
						else
						{
							bool noSites = loadedSites.Count == 0;
							if (noSites)
							{
								siteItems.Add(new ny<string>(StringTable.GetString(-995967298)));
							}
						}
						siteItems.AddRange(loadedSites);
					}
					catch (Exception)
					{
						siteItems.Add(new ny<string>(StringTable.GetString(-995967388)));
					}
					object preselectedSite = siteItems[0];
					bool hasPreferredSite = settings != null && settings.ltb() != 0;
					if (hasPreferredSite)
					{
						// Picks the site whose rss equals the stored ltb value. Without a match
						// the first entry stays selected.
						foreach (object item in siteItems)
						{
							bool isSite = item is iw;
							if (isSite)
							{
								iw site = item as iw;
								bool matches = site.rss == settings.ltb();
								if (matches)
								{
									preselectedSite = site;
									break;
								}
							}
						}
					}
					foreach (object item in siteItems)
					{
						iw site = item as iw;
						bool isSite = site != null;
						if (isSite)
						{
							StringBuilder stringBuilder = new StringBuilder();
							// Each site's distinct kind labels are joined and put in front of its
							// name. For example, kinds mapping to "A", "A", "B" give "A",
							// separator, "B", separator, then the original name.
							foreach (string text in site.rst.Select((jf kind) => anq.ken(kind)).Distinct<string>())
							{
								bool needsSeparator = stringBuilder.Length > 0;
								if (needsSeparator)
								{
									stringBuilder.Append(StringTable.GetString(-995913782));
								}
								string cleaned = text.ToString().Replace(StringTable.GetString(-995967486), StringTable.GetString(-995967472)).Replace(StringTable.GetString(-995967454), StringTable.GetString(-995967440))
									.Replace(StringTable.GetString(-995974716), StringTable.GetString(-995974697));
								stringBuilder.Append(cleaned);
							}
							bool hasPrefix = stringBuilder.Length > 0;
							if (hasPrefix)
							{
								site.Name = string.Concat(new object[] { stringBuilder, StringTable.GetString(-995913520), site.Name });
							}
						}
					}
					// SelectedSite is set before Sites is replaced.
					this.SelectedSite = preselectedSite;
					this.Sites = siteItems;
					bool hasSettings = settings != null;
					if (hasSettings)
					{
						this.AccountRestrictions = settings.ltl();
					}
				}
				catch (Exception ex)
				{
					// Only failures outside the inner try blocks reach this handler, which passes
					// them with the client to ua.ggt.
					ua.ggt(ex, client);
				}
				this.SitesEnabled = true;
			}

			/// <summary>
			/// Does nothing when the selected site is a non-data entry rather than an iw. Otherwise
			/// Options.quv chooses between matching buildings to the model and the plain per-site
			/// load.
			/// </summary>
			internal void LoadBuildings(object state)
			{
				iw site = this.SelectedSite as iw;
				bool hasSite = site != null;
				if (!hasSite)
				{
					return;
				}
				bool quv = Options.quv;
				if (quv)
				{
					this.LoadBuildingsMatchingModel();
				}
				else
				{
					this.LoadBuildingsForSite();
				}
			}

			/// <summary>
			/// Refreshes export settings for the chosen site with file id 0, swallowing any
			/// failure. It then builds the building list with the same leading-entry rules as the
			/// site list, so item 0 always exists.
			/// </summary>
			internal void LoadBuildingsForSite()
			{
				bool noSite = !(this.SelectedSite is iw);
				if (!noSite)
				{
					iw site = (iw)this.SelectedSite;
					bbk client = Options.qwf();
					avi exportSettings = null;
					try
					{
						exportSettings = client.__n5b11f934cc3ee13995893d42(site.rss, this.ModelIdentifier, this.ModelFileName, 0);
					}
					catch
					{
					}
					this.ExportSettings = exportSettings;
					bool hasSettings = this.ExportSettings != null;
					if (hasSettings)
					{
						this.AccountRestrictions = this.ExportSettings.ltl();
					}
					avt[] loadedBuildings;
					try
					{
						loadedBuildings = client.__n86d13b1ae16da3d2b71c7e1d(site.rss).ToArray();
					}
					catch
					{
						loadedBuildings = null;
					}
					List<avt> buildingItems = new List<avt>();
					bool loadFailed = loadedBuildings == null;
					if (loadFailed)
					{
						buildingItems.Add(new avt
						{
							Name = StringTable.GetString(-995967388)
						});
					}
					else
					{
						bool manyBuildings = loadedBuildings.Length > 1;
						if (manyBuildings)
						{
							buildingItems.Add(new avt
							{
								Name = StringTable.GetString(-995974674)
							});
						}
						else
						{
							bool noBuildings = loadedBuildings.Length == 0;
							if (noBuildings)
							{
								buildingItems.Add(new avt
								{
									Name = StringTable.GetString(-995974778)
								});
							}
						}
						buildingItems.AddRange(loadedBuildings);
					}
					object selectedBuilding = buildingItems[0];
					// Preselects the building whose luz() equals the stored ltd value. Otherwise
					// item 0 stays selected.
					bool hasPreferredBuilding = exportSettings != null && exportSettings.ltd() != 0;
					if (hasPreferredBuilding)
					{
						foreach (avt building in buildingItems)
						{
							bool notNull = building != null;
							if (notNull)
							{
								bool matches = building.luz() == exportSettings.ltd();
								if (matches)
								{
									selectedBuilding = building;
									break;
								}
							}
						}
					}
					this.SelectedBuilding = selectedBuilding;
					this.Buildings = buildingItems;
					this.BuildingsEnabled = true;
				}
			}

			/// <summary>
			/// Builds the building list without reading export settings. A single building is
			/// selected directly and no model lookup is made. Otherwise the client is asked which
			/// buildings match ModelIdentifier, and only an exactly-one result is selected.
			/// </summary>
			private void LoadBuildingsMatchingModel()
			{
				iw site = this.SelectedSite as iw;
				bool noSite = site == null;
				if (!noSite)
				{
					bbk client = Options.qwf();
					List<avt> loadedBuildings;
					try
					{
						loadedBuildings = Enumerable.ToList<avt>(client.__n86d13b1ae16da3d2b71c7e1d(site.rss));
					}
					catch
					{
						loadedBuildings = null;
					}
					List<avt> buildingItems = new List<avt>();
					bool loadFailed = loadedBuildings == null;
					if (loadFailed)
					{
						buildingItems.Add(new avt
						{
							Name = StringTable.GetString(-995967388)
						});
						this.SelectedBuilding = buildingItems[0];
						this.Buildings = buildingItems;
						this.BuildingsEnabled = true;
					}
					else
					{
						int count = loadedBuildings.Count;
						switch (count)
						{
							case 0:
								buildingItems.Add(new avt
								{
									Name = StringTable.GetString(-995974778)
								});
								break;
							case 1:
								buildingItems.AddRange(loadedBuildings);
								this.SelectedBuilding = loadedBuildings[0];
								this.Buildings = buildingItems;
								this.BuildingsEnabled = true;
								return;
							default:
								buildingItems.Add(new avt
								{
									Name = StringTable.GetString(-995974674)
								});
								buildingItems.AddRange(loadedBuildings);
								break;
						}
						// Cleared first so that, with zero or several matches, the ?? below falls
						// back to item 0. For example, two matching buildings out of five leave
						// the prompt entry selected.
						this.SelectedBuilding = null;
						List<avt> matchingBuildings = client.__nbe69dedd5c36b527bac96b7b(site.rss, this.ModelIdentifier);
						bool singleMatch = ((matchingBuildings != null) ? matchingBuildings.Count : 0) == 1;
						if (singleMatch)
						{
							this.SelectedBuilding = Enumerable.FirstOrDefault<avt>(matchingBuildings);
						}
						this.SelectedBuilding = (this.SelectedBuilding ?? buildingItems[0]);
						this.Buildings = buildingItems;
						this.BuildingsEnabled = true;
					}
				}
			}

			/// <summary>
			/// Next is enabled exactly when the selected model entry is an aux, whichever aux it
			/// is. Missing site or file ids are sent as 0. A failed request shows a fixed
			/// restrictions text and leaves ExportSettings null.
			/// </summary>
			internal void UpdateExportSettings(object state)
			{
				bbk client = Options.qwf();
				this.NextEnabled = this.SelectedModelItem is aux;
				acc file;
				if (!this.NextEnabled)
				{
					file = null;
				}
				else
				{
					file = ((aux)this.SelectedModelItem).__nc06f057ad7fb2ea0a99ff182();
				}
				iw site = this.SelectedSite as iw;
				avi exportSettings = null;
				try
				{
					exportSettings = client.__n5b11f934cc3ee13995893d42((site != null) ? site.rss : 0, this.ModelIdentifier, this.ModelFileName, (file != null) ? file.__nc38c4a782ccb26a261dd70ab() : 0);
				}
				catch
				{
					this.AccountRestrictions = StringTable.GetString(-995974736);
				}
				this.ExportSettings = exportSettings;
				bool hasSettings = exportSettings != null;
				if (hasSettings)
				{
					this.AccountRestrictions = exportSettings.ltl();
				}
			}

			/// <summary>
			/// Stops when no building object is selected, when its lvb() is 0, or when Options.quv
			/// is set. SelectedModelItem is assigned before the list, and export settings are then
			/// refreshed on the same thread so the Next state follows the preselection.
			/// </summary>
			internal void LoadBuildingModels(object state)
			{
				avt building = this.SelectedBuilding as avt;
				bool noBuilding = building == null;
				if (!noBuilding)
				{
					bool noProject = building.lvb() == 0;
					if (!noProject)
					{
						bool quv = Options.quv;
						if (quv)
						{
							return;
						}
						ValueTuple<List<aux>, aux> modelItems = this.CreateModelItems(building);
						List<aux> items = modelItems.Item1;
						aux modelItem = modelItems.Item2;
						this.SelectedModelItem = modelItem;
						this.BuildingModels = items;
						this.BuildingModelsEnabled = true;
						this.UpdateExportSettings(null);
					}
				}
			}

			/// <summary>
			/// Returns the model entries and the entry to preselect. The list is never empty: a
			/// failed load gives one error entry, existing files get a heading entry, and an empty
			/// file list still gets the current-model entry because All on an empty sequence is
			/// true.
			/// </summary>
			private ValueTuple<List<aux>, aux> CreateModelItems(avt building)
			{
				bbk client = Options.qwf();
				List<acc> files;
				try
				{
					files = Enumerable.ToList<acc>(Enumerable.Cast<acc>(client.__ned35d565e07bd2211626f185(building.luz())));
				}
				catch
				{
					files = null;
				}
				try
				{
					// The result of this second request is handed to Options.qwm; a failure is
					// ignored and the model list is built anyway.
					Options.qwm(client.__n8da3ba3ce987da76ac86aa00(building.luz(), null).mmr());
				}
				catch
				{
				}
				List<aux> items = new List<aux>();
				aux preselected = null;
				bool loadFailed = files == null;
				if (loadFailed)
				{
					items.Add(new FileModelItem
					{
						FileName = StringTable.GetString(-995967388)
					});
				}
				else
				{
					List<FileModelItem> fileItems = new List<FileModelItem>();
					foreach (acc file in files)
					{
						FileModelItem fileItem = new FileModelItem
						{
							SourceFile = file,
							FileName = file.idn()?.FileName,
							ModelName = file.Name,
							IsFlagged = file.idl()
						};
						bool noFileName = string.IsNullOrEmpty(fileItem.FileName);
						if (noFileName)
						{
							// A file with no name is shown with a fixed label instead of an empty
							// string.
							fileItem.FileName = StringTable.GetString(-995940010);
							bool nothingPreselected = preselected == null;
							if (nothingPreselected)
							{
								preselected = fileItem;
							}
						}
						fileItems.Add(fileItem);
					}
					bool hasFiles = fileItems.Count > 0;
					if (hasFiles)
					{
						items.Add(new FileModelItem
						{
							FileName = StringTable.GetString(-995974833)
						});
					}
					// The extra entry for the current model, which has no source file, is added
					// only when no listed file name equals ModelFileName.
					bool currentModelMissing = Enumerable.All<FileModelItem>(fileItems, this.IsOtherModel);
					if (currentModelMissing)
					{
						items.Add(new FileModelItem
						{
							FileName = StringTable.GetString(-995941265),
							ModelName = null,
							IsFlagged = false,
							SourceFile = null
						});
					}
					items.AddRange(fileItems);
				}
				// Preselects the first entry with a source file whose id string equals the string
				// form of ExportSettings.lth(), for example "42" for 42. Otherwise, or when
				// ExportSettings is null, item 0 is preselected.
				preselected = Enumerable.FirstOrDefault<aux>(items, (aux item) => item.__n489e6cc59f790e1e33fb8834() && item.__n2ff82ab6359a07e0e7e4ab6f() == ((this.ExportSettings != null) ? this.ExportSettings.lth().ToString() : null)) ?? items[0];
				return new ValueTuple<List<aux>, aux>(items, preselected);
			}

			/// <summary>
			/// Ordinal, case-sensitive string comparison; a null FileName counts as different
			/// unless ModelFileName is also null.
			/// </summary>
			private bool IsOtherModel(FileModelItem item)
			{
				return item.FileName != this.ModelFileName;
			}

			private object selectedSite;

			private object selectedBuilding;

			private object selectedModelItem;

			private List<object> sites = new List<object>();

			private bool sitesEnabled;

			private bool buildingsEnabled;

			private bool buildingModelsEnabled;

			private bool nextEnabled;

			private List<avt> buildings = new List<avt>();

			private List<aux> buildingModels = new List<aux>();

			private string accountRestrictions;

			private string message;

			private avi exportSettings;

			/// <summary>
			/// Created when the view model is constructed, which fixes the synchronization context
			/// that NextEnabled handlers are posted to.
			/// </summary>
			private AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(null);

			private EventHandler nextEnabledChanged;

			private dje_qVLAPM2WQJ8C8TRRZZ9RD2R5UW6R9ZW48P3BV8Y7ZDBKHC5SJJF6RUC9JZW7B5RU2KCVHDC5H4F2BJZK6KV4FEK5PJH39DBUBLV27X4Q_ejd options;

			/// <summary>
			/// Set by the site loader from Options. The commit compares it with the remote model
			/// id, and the building and settings lookups send it to the client.
			/// </summary>
			public string ModelIdentifier;

			public string ModelFileName;

			/// <summary>
			/// Model entry wrapping one remote file. Its identity is the file's id as a string,
			/// which is null when there is no source file.
			/// </summary>
			public sealed class FileModelItem : aux, IEquatable<aux>
			{
				public string FileName
				{
					get
					{
						return this.fileName;
					}
					set
					{
						this.fileName = value;
					}
				}

				public string __n887562f9c40d1e88efd8d36c()
				{
					return this.FileName;
				}

				public string __n2ff82ab6359a07e0e7e4ab6f()
				{
					return this.SourceFile?.__nc38c4a782ccb26a261dd70ab().ToString();
				}

				public acc __nc06f057ad7fb2ea0a99ff182()
				{
					return this.SourceFile;
				}

				public bool __n489e6cc59f790e1e33fb8834()
				{
					return this.SourceFile != null;
				}

				/// <summary>
				/// Compares id strings, so two entries without a source file compare equal because
				/// both ids are null.
				/// </summary>
				public bool Equals(aux other)
				{
					bool result;
					if (other != null)
					{
						string otherId = other.__n2ff82ab6359a07e0e7e4ab6f();
						result = (otherId == this.SourceFile?.__nc38c4a782ccb26a261dd70ab().ToString());
					}
					else
					{
						result = false;
					}
					return result;
				}

				private string fileName;

				public bool IsFlagged;

				public string ModelName;

				public acc SourceFile;
			}

			/// <summary>
			/// Model entry whose id and file are stored separately rather than derived from the
			/// file. It counts as a real entry only when both its name and its id are non-blank.
			/// </summary>
			public sealed class NamedModelItem : aux, IEquatable<aux>
			{
				public string FileName
				{
					get
					{
						return this.fileName;
					}
					set
					{
						this.fileName = value;
					}
				}

				public string GetFileId()
				{
					return this.fileId;
				}

				public void SetFileId(string value)
				{
					this.fileId = value;
				}

				public acc GetFile()
				{
					return this.file;
				}

				public void SetFile(acc value)
				{
					this.file = value;
				}

				public string __n887562f9c40d1e88efd8d36c()
				{
					return this.FileName;
				}

				public string __n2ff82ab6359a07e0e7e4ab6f()
				{
					return this.GetFileId();
				}

				public acc __nc06f057ad7fb2ea0a99ff182()
				{
					return this.GetFile();
				}

				public bool __n489e6cc59f790e1e33fb8834()
				{
					return !string.IsNullOrWhiteSpace(this.__n887562f9c40d1e88efd8d36c()) && !string.IsNullOrWhiteSpace(this.GetFileId());
				}

				public bool Equals(aux other)
				{
					return other != null && other.__n2ff82ab6359a07e0e7e4ab6f() == this.GetFileId();
				}

				private string fileName;

				private string fileId;

				private acc file;
			}
		}
	}
}
