/*
 * Wraps a remote service's command API in typed C# methods and declares the data classes and enums
 * those commands send and return. Each public method starts from CreateCommand, which builds a
 * request from the command name and the API version and attaches the CAD version and program given
 * to the constructor. The method then chains its own arguments onto that request with Add or
 * AddSerialized and passes it to the inherited Execute. Parse<T> turns the XML element that
 * Execute returns into the method's return type, and methods returning void discard the response.
 * The model types and enums are nested inside the client class, so outside code reaches them
 * through it, for example CADServiceCommands.AppAABB.
 */
namespace Tekla2023.APIClient {

	/// <summary>
	/// Holds no per-call state besides the three fields below, which are fixed after construction
	/// and read by every request through CreateCommand.
	/// </summary>
	internal class CADServiceCommands : ServiceClientBase {
			protected System.String cadVersion;
			protected CADServiceCommandsCADProgramEnum cadProgram;
			/// <summary>
			/// Passed to every Request constructor as its version, so changing it changes the
			/// version of every command this client sends.
			/// </summary>
			protected System.Int32 apiVersion = 1;

			/// <summary>
			/// The address and optional token go straight to the base client together with a fixed
			/// false flag; token defaults to null when the caller has none.
			/// </summary>
			public CADServiceCommands(System.String cadVersion, CADServiceCommandsCADProgramEnum cadProgram, System.String address, System.String token = null) : base(address, token, false) {
				this.cadVersion = cadVersion;
				this.cadProgram = cadProgram;
			}

			/// <summary>
			/// Shared starting point for every command below: each request carries the command
			/// name, apiVersion, cadVersion and cadProgram before any method-specific argument is
			/// added. The program enum goes through AddSerialized while the version string uses
			/// plain Add, the same split the methods below use for enums, nullables, dates and
			/// lists versus plain strings and ints.
			/// </summary>
			protected ServiceClientBase.Request CreateCommand(System.String command) {
				ServiceClientBase.Request request = new ServiceClientBase.Request(command, apiVersion);
				request.Add(Strings.Get(-995903160), cadVersion);
				request.AddSerialized(Strings.Get(-995903149), cadProgram);
				return request;
			}

			/// <summary>
			/// Casts whatever XmlResponse.Parse builds for typeof(T), with the KnownTypes list
			/// passed along so nested model types can be resolved. For a value type such as
			/// System.Boolean, a null result makes the unboxing cast throw a NullReferenceException
			/// rather than yield false.
			/// </summary>
			private static T Parse<T>(System.Xml.Linq.XElement response) {
				return (T)XmlResponse.Parse(typeof(T), Strings.Get(-995903347), KnownTypes.Get(), response, Strings.Get(-995903335), null);
			}

			/// <summary>
			/// Fire-and-forget: the response from Execute is dropped, so the caller learns nothing
			/// back except what Execute itself does on failure. The enum, the date and the bounds
			/// box all go through AddSerialized rather than Add.
			/// </summary>
			public void AddCaptureElement(System.String path, System.Int32 captureGroupID, System.String name, CaptureElementTypeEnum elementType, System.DateTime date, AppAABB bounds) {
				Execute(CreateCommand(Strings.Get(-995903135))
					.Add(Strings.Get(-995903108), path)
					.Add(Strings.Get(-995903218), captureGroupID)
					.Add(Strings.Get(-995903204), name)
					.AddSerialized(Strings.Get(-995903183), elementType)
					.AddSerialized(Strings.Get(-995903296), date)
					.AddSerialized(Strings.Get(-995903276), bounds));
			}

			/// <summary>
			/// Returns the group as the service echoes it, so the caller gets the ID needed for
			/// AddCaptureElement's captureGroupID.
			/// </summary>
			public ViewCaptureGroup CreateCaptureGroup(System.Int32 siteID, System.String name) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995903265))
					.Add(Strings.Get(-995903243), siteID)
					.Add(Strings.Get(-995903358), name));
				return Parse<ViewCaptureGroup>(response);
			}

			public System.Collections.Generic.List<ViewCaptureGroup> GetCaptureGroups(System.Int32 siteID) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995903320))
					.Add(Strings.Get(-995903243), siteID));
				return Parse<System.Collections.Generic.List<ViewCaptureGroup>>(response);
			}

			/// <summary>
			/// Sends both IDs and expects a plain list of strings back, parsed the same way as the
			/// model lists.
			/// </summary>
			public System.Collections.Generic.List<System.String> GetNames(System.Int32 parentID, System.Int32 itemID) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995903419))
					.Add(Strings.Get(-995903395), parentID)
					.Add(Strings.Get(-995903383), itemID));
				return Parse<System.Collections.Generic.List<System.String>>(response);
			}

			public System.Collections.Generic.List<ViewBuildingModel> GetBuildingModels(System.Int32 buildingID) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995903370))
					.Add(Strings.Get(-995903474), buildingID));
				return Parse<System.Collections.Generic.List<ViewBuildingModel>>(response);
			}

			public BuildingStatus GetBuildingStatus(System.Int32 buildingID) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995903457))
					.Add(Strings.Get(-995903474), buildingID));
				return Parse<BuildingStatus>(response);
			}

			/// <summary>
			/// modelID is nullable and therefore sent through AddSerialized; GetLevelMapping and
			/// SelectBuildingModel send it under the same key the same way.
			/// </summary>
			public DrawingExportSettings GetDrawingExportSettings(System.Int32 buildingID, System.Nullable<System.Int32> modelID) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995903433))
					.Add(Strings.Get(-995903474), buildingID)
					.AddSerialized(Strings.Get(-995902506), modelID));
				return Parse<DrawingExportSettings>(response);
			}

			/// <summary>
			/// Unlike the other model-scoped methods, modelID here is a plain int sent with Add,
			/// though under the same key the nullable versions use.
			/// </summary>
			public ExportSettings GetExportSettings(System.Int32 siteID, System.String modelName, System.String fileName, System.Int32 modelID) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995902484))
					.Add(Strings.Get(-995903243), siteID)
					.Add(Strings.Get(-995902588), modelName)
					.Add(Strings.Get(-995903027), fileName)
					.Add(Strings.Get(-995902506), modelID));
				return Parse<ExportSettings>(response);
			}

			public LevelMapping GetLevelMapping(System.Int32 buildingID, System.Nullable<System.Int32> modelID) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995902564))
					.Add(Strings.Get(-995903474), buildingID)
					.AddSerialized(Strings.Get(-995902506), modelID));
				return Parse<LevelMapping>(response);
			}

			public DrawingModelData GetDrawingModelData(System.Int32 siteID, System.String externalID) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995902548))
					.Add(Strings.Get(-995903243), siteID)
					.Add(Strings.Get(-995902650), externalID));
				return Parse<DrawingModelData>(response);
			}

			public System.Collections.Generic.List<ViewBuilding> GetBuildings(System.Int32 siteID) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995902626))
					.Add(Strings.Get(-995903243), siteID));
				return Parse<System.Collections.Generic.List<ViewBuilding>>(response);
			}

			/// <summary>
			/// The optional base ID uses its own key, distinct from the modelID key used by the
			/// neighbouring methods.
			/// </summary>
			public SiteRestrictions GetSiteRestrictions(System.Int32 buildingID, System.Nullable<System.Int32> modelBaseID) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995902603))
					.Add(Strings.Get(-995903474), buildingID)
					.AddSerialized(Strings.Get(-995902705), modelBaseID));
				return Parse<SiteRestrictions>(response);
			}

			/// <summary>
			/// Needs no arguments beyond the program and version fields that CreateCommand
			/// attaches.
			/// </summary>
			public System.Collections.Generic.List<ViewSite> GetSites() {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995902683)));
				return Parse<System.Collections.Generic.List<ViewSite>>(response);
			}

			/// <summary>
			/// SendStatus and SendError differ only in command name and message key; both discard
			/// the response.
			/// </summary>
			public void SendStatus(System.String message) {
				Execute(CreateCommand(Strings.Get(-995902664))
					.Add(Strings.Get(-995902777), message));
			}

			public void SendError(System.String message) {
				Execute(CreateCommand(Strings.Get(-995902767))
					.Add(Strings.Get(-995902748), message));
			}

			/// <summary>
			/// Largest command: levels, fragments including each fragment's raw FileData bytes, and
			/// deleted IDs are all serialized into one request. Its buildingID and modelBaseID keys
			/// differ from the ones the other methods use for those values. The returned
			/// UploadResult pairs each uploaded drawing's ExternalID with its new numeric ID.
			/// </summary>
			public UploadResult Upload(System.Collections.Generic.List<LevelInfo> levels, System.Collections.Generic.List<FragmentInfo> fragments, System.Collections.Generic.List<System.String> deletedFileIDs, System.Int32 buildingID, System.Nullable<System.Int32> modelBaseID, System.Boolean surroundings, System.String modelName, System.String fileName, System.String externalID, System.String tag) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995902737))
					.AddSerialized(Strings.Get(-995902724), levels)
					.AddSerialized(Strings.Get(-995902839), fragments)
					.AddSerialized(Strings.Get(-995902823), deletedFileIDs)
					.Add(Strings.Get(-995902800), buildingID)
					.AddSerialized(Strings.Get(-995902911), modelBaseID)
					.Add(Strings.Get(-995902889), surroundings)
					.Add(Strings.Get(-995902870), modelName)
					.Add(Strings.Get(-995902854), fileName)
					.Add(Strings.Get(-995902959), externalID)
					.Add(Strings.Get(-995902942), tag));
				return Parse<UploadResult>(response);
			}

			/// <summary>
			/// The returned ShowMsgBox, DisplayMessage and Title fields let the caller decide
			/// whether to show a message before continuing with the chosen model.
			/// </summary>
			public BuildingModelSelection SelectBuildingModel(System.Int32 siteID, System.Int32 buildingID, System.Nullable<System.Int32> modelID, System.String modelName, System.String fileName) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995902927))
					.Add(Strings.Get(-995903243), siteID)
					.Add(Strings.Get(-995903474), buildingID)
					.AddSerialized(Strings.Get(-995902506), modelID)
					.Add(Strings.Get(-995901994), modelName)
					.Add(Strings.Get(-995903027), fileName));
				return Parse<BuildingModelSelection>(response);
			}

			/// <summary>
			/// Sends a request with only the common fields and ignores the reply.
			/// </summary>
			public void Ping() {
				Execute(CreateCommand(Strings.Get(-995901976)));
			}

			/// <summary>
			/// The parsed Boolean is unboxed in Parse&lt;T&gt;, so a response that parses to null
			/// throws instead of returning false.
			/// </summary>
			public System.Boolean IsValid(System.String value) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995901957))
					.Add(Strings.Get(-995902063), value));
				return Parse<System.Boolean>(response);
			}

			/// <summary>
			/// The reply separates whether the given version is accepted from whether a newer one
			/// exists, with optional free text alongside.
			/// </summary>
			public ResponseVersionInfo CheckVersion(System.String version) {
				System.Xml.Linq.XElement response = Execute(CreateCommand(Strings.Get(-995902043))
					.Add(Strings.Get(-995902020), version));
				return Parse<ResponseVersionInfo>(response);
			}

		/// <summary>
		/// Axis-aligned box stored as a min and max per axis; nothing here checks that each min is
		/// at most its max.
		/// </summary>
		public class AppAABB {
			public System.Double XMin { get; set; }

			public System.Double XMax { get; set; }

			public System.Double YMin { get; set; }

			public System.Double YMax { get; set; }

			public System.Double ZMin { get; set; }

			public System.Double ZMax { get; set; }

		}

		public class BuildingModelSelection {

			public System.String BuildingModelExternalId { get; set; }

			public System.Boolean ShowMsgBox { get; set; }
			public System.String DisplayMessage { get; set; }
			public System.String Title { get; set; }

		}

		public class BuildingStatus {
			public System.String Name { get; set; }
			public BuildingStatusEnum Status { get; set; }
			public System.String StatusDetail { get; set; }
			public System.Int32 SiteRightsID { get; set; }

		}

		/// <summary>
		/// Zero is InvalidValue, so an unset or default status reads as invalid rather than as any
		/// real state.
		/// </summary>
		public enum BuildingStatusEnum { 
			InvalidValue = 0, // Invalid value              
			Empty = 1, // Empty                      
			ProcessingModels = 2, // Processing models          
			ProcessingPreview = 3, // Processing preview         
			AwaitingAcceptance = 4, // Awaiting acceptance        
			ProcessingFull = 5, // Processing full             
			Failed = 6, // Failed        
			Ready = 7, // Ready       
		}

		/// <summary>
		/// Numbering starts at 1, so default(CADServiceCommandsCADProgramEnum), which is 0, matches
		/// no named member and would be sent as a bare 0.
		/// </summary>
		public enum CADServiceCommandsCADProgramEnum { 
			Revit = 1, // Revit  
			ArchiCAD = 2, // ArchiCAD             
			Navisworks = 3, // Navisworks        
			Tekla = 4, // Tekla  
		}

		public class DrawingExportSettings {
			 
			public ViewBuildingModel BuildingModel { get; set; }

			public System.Collections.Generic.List<ViewFragment> Sheets { get; set; }

			public System.Collections.Generic.List<ViewFragment> Views { get; set; }

			/// <summary>
			/// Declared not required, so a response without rooms leaves the list null and callers
			/// must check before iterating.
			/// </summary>
			[System.Runtime.Serialization.DataMember(IsRequired = false)]
			public System.Collections.Generic.List<ViewRoom> Rooms { get; set; }

		}

		public class DrawingInfo {
			 
			public System.String ExternalID { get; set; }
			public System.String LevelExternalID { get; set; }
			public System.String Name { get; set; }
			public System.String DrawingNumber { get; set; }
			public System.Boolean Mapped { get; set; } 

			/// <summary>
			/// Nullable so a drawing can carry no elevation at all, which is distinct from an
			/// elevation of 0.
			/// </summary>
			public System.Double? OriginalElevation { get; set; }

			/// <summary>
			/// Origin plus the two direction vectors UVec and VVec give the drawing's placement as
			/// three separate DrawingInfoVec3 values.
			/// </summary>
			public DrawingInfoVec3 Origin { get; set; }

			public DrawingInfoVec3 UVec { get; set; }

			public DrawingInfoVec3 VVec { get; set; }
			public System.String Discipline { get; set; }
			public System.String SubDiscipline { get; set; }
			public DrawingTypeEnum Type { get; set; }

			/// <summary>
			/// Optional, and null when absent, so zero is never implied as a scale.
			/// </summary>
			[System.Runtime.Serialization.DataMember(IsRequired = false)]
			public System.Double? Scale { get; set; }

		}

		public class DrawingInfoVec3 {
			 
			public System.Double X { get; set; }
			public System.Double Y { get; set; }
			public System.Double Z { get; set; }

		}

		public class DrawingModelData {
			 
			public ViewBuildingModel BuildingModel { get; set; }
			public System.String FragmentExternalID { get; set; }

		}

		public class ExportSettings {
			 
			public System.Int32 SelectedSiteID { get; set; }
			public System.Int32 SelectedBuildingID { get; set; }
			public System.String SelectedBuildingName { get; set; }
			public System.Int32 SelectedModelID { get; set; }
			public System.String SelectedModelName { get; set; }
			public System.String ModelConflictMessage { get; set; }

		}

		public class FragmentInfo {
			 
			public System.String FileID { get; set; }
			/// <summary>
			/// Carries the file contents inline, so every fragment's bytes are sent within the
			/// single Upload request.
			/// </summary>
			public System.Byte[] FileData { get; set; }
			public System.String GeometrySelection { get; set; }
			public System.String BoundingVolume { get; set; }
			public System.Int32 RoomCount { get; set; }
			public System.Int32 PolygonCount { get; set; }
			public System.Boolean IsMainFile { get; set; }

			/// <summary>
			/// Optional int, so a reply or payload without it reads as 0 rather than failing.
			/// </summary>
			[System.Runtime.Serialization.DataMember(IsRequired = false)]
			public System.Int32 GrossPolygonCount { get; set; }

			[System.Runtime.Serialization.DataMember(IsRequired = false)]
			public System.String PayloadGuid { get; set; }

			/// <summary>
			/// Filled only for fragments that represent a drawing; otherwise it may stay null.
			/// </summary>
			[System.Runtime.Serialization.DataMember(IsRequired = false)]
			public DrawingInfo Drawing { get; set; }

		}

		public class LevelInfo {
			 
			public System.String ExternalID { get; set; }
			public System.String Name { get; set; }
			public System.Double Elevation { get; set; }
			public System.Boolean Has3D { get; set; }

			[System.Runtime.Serialization.DataMember(IsRequired = false)]
			public System.String DefaultDrawingExternalID { get; set; }

			/// <summary>
			/// When absent this stays at 0, which is LevelUserTypeEnum.Invalid.
			/// </summary>
			[System.Runtime.Serialization.DataMember(IsRequired = false)]
			public LevelUserTypeEnum UserType { get; set; }

		}

		public class LevelMapping {
			 
			public System.Collections.Generic.List<ViewLevel> Levels { get; set; }

			/// <summary>
			/// Elevation-to-ExternalID pairs returned alongside the named levels.
			/// </summary>
			public System.Collections.Generic.List<ResponseLevelsElevationMapping> ElevationMappings { get; set; }

		}

		public class ResponseLevelsElevationMapping {
			 
			public System.Double Elevation { get; set; }
			public System.String ExternalID { get; set; }

		}

		public class ResponseVersionInfo {
			 
			public System.Boolean VersionValid { get; set; }
			public System.Boolean NewVersionAvailable { get; set; }
			public System.String ExtraInformation { get; set; }

		}

		public class SiteRestrictions {
			 
			public System.Int32 MaxBuildingPolygons { get; set; }
			public System.Int32 UsedBuildingPolygons { get; set; }
			public System.Int32 MaxDrawings { get; set; }
			public System.Int32 UsedDrawings { get; set; }
			public System.Boolean HasElements { get; set; }
			public System.Boolean Surroundings { get; set; }

			/// <summary>
			/// Optional Boolean, so an older reply without it reads as false.
			/// </summary>
			[System.Runtime.Serialization.DataMember(IsRequired = false)]
			public System.Boolean LevelsAllowed { get; set; }

		}

		public class UploadResult {
			 
			public System.Int32 BuildingModelBaseID { get; set; }
			public System.Int32 BuildingModelID { get; set; }
			/// <summary>
			/// One entry per uploaded drawing, linking the ExternalID the caller sent to the ID the
			/// service assigned.
			/// </summary>
			public System.Collections.Generic.List<UploadResultDrawingInfo> Drawings { get; set; }

		}

		public class UploadResultDrawingInfo {
			 
			public System.String ExternalID { get; set; }
			public System.Int32 ID { get; set; }

		}

		public class ViewBuilding {
			 
			public System.Int32 BuildingID { get; set; }
			public System.Int32 BaseID { get; set; }
			public System.String Name { get; set; }
			public System.String CachePath { get; set; }

			[System.Runtime.Serialization.DataMember(IsRequired = false)]
			public System.String Tag { get; set; }

		}

		public class ViewBuildingModel {
			 
			public System.Int32 ID { get; set; }
			public System.Int32 BuildingID { get; set; }
			public System.String Name { get; set; }
			public System.String ExternalID { get; set; }
			public System.Boolean Surroundings { get; set; }

			[System.Runtime.Serialization.DataMember(IsRequired = false)]
			public System.String FileName { get; set; }

			/// <summary>
			/// Explicitly null when the payload omits it, unlike ViewFragment.UploadedDate, which
			/// is not nullable.
			/// </summary>
			[System.Runtime.Serialization.DataMember(IsRequired = false)]
			public System.Nullable<System.DateTime> UploadedDate { get; set; } = null;

			public ViewFragment MainUpload { get; set; }

			/// <summary>
			/// FileTypeEnum starts at 1, so without this initializer a missing value would leave 0,
			/// which has no named member; the initializer makes the fallback the value-1 member.
			/// </summary>
			[System.Runtime.Serialization.DataMember(IsRequired = false)]
			public FileTypeEnum FileType { get; set; } = FileTypeEnum.Revit;

		}

		public class ViewCaptureGroup {
			 
			public System.Int32 ID { get; set; }
			public System.String Name { get; set; }

		}

		public class ViewFragment {
			 
			public System.String FileName { get; set; }
			public System.String ExternalID { get; set; }
			public System.String GeometrySelection { get; set; }
			public System.String BoundingVolume { get; set; }
			/// <summary>
			/// Not nullable, so a missing date reads as DateTime.MinValue.
			/// </summary>
			public System.DateTime UploadedDate { get; set; }
			public System.Boolean IsMainFile { get; set; }
			public System.String PackagePath { get; set; }
			public System.String SheetName { get; set; }
			public System.String DrawingExternalID { get; set; }

		}

		public class ViewLevel {
			 
			public System.String Name { get; set; }
			public System.String ExternalID { get; set; }

			/// <summary>
			/// Nullable, so a level without a known elevation stays null instead of reading as 0.
			/// </summary>
			public System.Nullable<System.Double> Elevation { get; set; } = null;
			public System.String DefaultDrawingName { get; set; }
			public System.String DefaultDrawingExternalID { get; set; }
			public LevelUserTypeEnum UserType { get; set; }

		}

		public class ViewRoom {
			 
			public System.String Name { get; set; }
			public System.String UniqueID { get; set; }

		}

		public class ViewSite {
			 
			public System.Int32 ID { get; set; }
			public System.String Name { get; set; }
			/// <summary>
			/// A site can list several application types; an empty or null list means none were
			/// reported.
			/// </summary>
			public System.Collections.Generic.List<ViewSiteApplicationTypeEnum> Applications { get; set; }
			public System.Int32 AdminSiteRightsID { get; set; }

			[System.Runtime.Serialization.DataMember(IsRequired = false)]
			public System.String ProxyUrl { get; set; }

		}

		/// <summary>
		/// Values jump from 5 to 20 and from 21 to 30; these numbers are what travels on the wire,
		/// so members must keep their exact values.
		/// </summary>
		public enum DrawingTypeEnum { 
			Drawing = 0, // Drawing           
			FloorPlan = 1, // Floor plan        
			CeilingPlan = 2, // Ceiling plan       
			EngineeringPlan = 3, // Engineering plan   
			AreaPlan = 4, // Area plan          
			Elevation = 5, // Elevation          
			Section = 20, // Section            
			Detail = 21, // Detail             
			Sheet = 30, // Sheet     
		}

		/// <summary>
		/// Zero is Invalid, which is also what LevelInfo.UserType holds when the payload omits it.
		/// </summary>
		public enum LevelUserTypeEnum { 
			Invalid = 0, // Invalid        
			Unknown = 1, // Unknown        
			Normal = 2, // Normal         
			InsertedStorey = 3, // Inserted storey
			TopStorey = 4, // Top storey     
			Mezzanin = 5, // Mezzanin       
			CrawlSpace = 6, // Crawl space    
			Parterre = 7, // Parterre  
		}

		public enum ViewSiteApplicationTypeEnum { 
			Unknown = 0, // Unknown     
			CalbedexQA = 1, // Calbedex QA    
			CalbedexBV = 2, // Calbedex BV    
			CalbedexFM = 3, // Calbedex FM      
			CalbedexBP = 4, // Calbedex BP      
			CalbedexFreeBIM = 5, // Calbedex FreeBIM     
		}

		/// <summary>
		/// No member has value 0, which is why ViewBuildingModel.FileType needs an explicit
		/// default.
		/// </summary>
		public enum FileTypeEnum { 
			Revit = 1, // Revit                
			DWG = 2, // DWG            
			Image = 3, // Image             
			IFC = 4, // IFC               
			Paper = 5, // Paper          
			ArchiCAD = 6, // ArchiCAD        
			Navisworks = 7, // Navisworks      
			Tekla = 8, // Tekla              
			PropertyAddon = 9, // PropertyAddon    
			LandXML = 10, // LandXML   
			CalbedexBIM = 11, // CalbedexBIM    
		}

		/// <summary>
		/// Zero is Invalid, so AddCaptureElement sends 0 if the caller passes a default value.
		/// </summary>
		public enum CaptureElementTypeEnum { 
			Invalid = 0, // Invalid       
			Pointcloud = 1, // Pointcloud    
			Image360 = 2, // Image360          
			Image2D = 3, // Image2D     
		}
	}
}
