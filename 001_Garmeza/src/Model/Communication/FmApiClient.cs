/*
 * Wraps a remote XML service behind typed method calls. Each public method asks CreateRequest for
 * a descriptor that already carries the method key, the current viewId and the stored RequestInfo.
 * It then chains at most one attribute or serialized argument and sends the request through
 * ExecuteRequest, or through FetchXmlAsync in the async twin. The typed result is read out of the
 * response element with Deserializer.ReadValue, always using the same two lookup keys and the
 * DbNull marker. The nested classes and enums are the data shapes sent in requests or read back
 * from responses.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Xml.Linq;

/// <summary>
/// Every sync method has an async twin lower down that sends the same method key and argument key
/// and reads the result the same way, so a change to one of a pair should be made to both.
/// </summary>
internal class FmApiClient : RemoteXmlClient
{
    /// <summary>
    /// Kept from the constructor and attached to every request by CreateRequest, so all calls share
    /// this one authentication and client context.
    /// </summary>
    protected RequestInfo requestInfo;
    /// <summary>
    /// Starts at 1 and is not assigned anywhere else in this class, so every request built here
    /// carries 1 unless a subclass changes it.
    /// </summary>
    protected int viewId = 1;

    /// <summary>
    /// Only stores requestInfo; appSettings and the fixed null and false go straight to the base
    /// class, and no request is sent until a public method is called.
    /// </summary>
    public FmApiClient(RequestInfo requestInfo, string appSettings)
        : base(appSettings, null, false)
    {
        this.requestInfo = requestInfo;
    }

    /// <summary>
    /// Common first step of every call: it builds a descriptor from the method key, viewId and the
    /// constant 1, then adds requestInfo as a serialized element. The descriptor is returned rather
    /// than sent so that callers can chain one more AddAttribute or AddSerialized before sending.
    /// </summary>
    protected RequestDescriptor CreateRequest(string methodName)
    {
        RequestDescriptor request = new RequestDescriptor(methodName, viewId, 1);
        request.AddSerialized<RequestInfo>(ResourceStrings.LookupString(-337370343), requestInfo);

        return request;
    }

    /// <summary>
    /// Sends uploadData as a serialized element and returns the service's boolean answer.
    /// </summary>
    public bool UploadFmData(FmUploadData uploadData)
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337369389)).AddSerialized<FmUploadData>(ResourceStrings.LookupString(-337370818), uploadData));
        // The (bool) cast unboxes the object that ReadValue returns, so a null result throws
        // rather than reading as false; the other bool and enum readers below behave the same way.
        return (bool)Deserializer.ReadValue(typeof(bool), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Passes viewId to the service as an int attribute. The parameter shadows the field, so the
    /// local viewId that CreateRequest stamps on later requests stays unchanged.
    /// </summary>
    public void SetViewId(int viewId)
    {
        RequestDescriptor request = CreateRequest(ResourceStrings.LookupString(-337370833));
        ExecuteRequest(request.AddAttribute<int>(ResourceStrings.LookupString(-337370863), viewId));
    }

    /// <summary>
    /// Sends modelId as a long attribute and reads back a string; unlike the bool readers, a null
    /// result passes through the string cast as null.
    /// </summary>
    public string GetModelName(long modelId)
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337370760)).AddAttribute<long>(ResourceStrings.LookupString(-337370789), modelId));
        return (string)Deserializer.ReadValue(typeof(string), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Submits metaData serialized under its own key and returns the string that the service
    /// answers with.
    /// </summary>
    public string SubmitFmMetaData(FmMetaData metaData)
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337370811)).AddSerialized<FmMetaData>(ResourceStrings.LookupString(-337370706), metaData));
        return (string)Deserializer.ReadValue(typeof(string), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Takes no argument beyond the shared request info; the response is read as a list of
    /// FmBuildingInfo.
    /// </summary>
    public List<FmBuildingInfo> GetFmBuildings()
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337370752)));
        return (List<FmBuildingInfo>)Deserializer.ReadValue(typeof(List<FmBuildingInfo>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// The filter goes under the same attribute key string lookup that GetProduct uses for its
    /// productId, so both calls put their argument under one name.
    /// </summary>
    public List<ProductItem> GetProducts(string filter)
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337370723)).AddAttribute(ResourceStrings.LookupString(-337369096), filter));
        return (List<ProductItem>)Deserializer.ReadValue(typeof(List<ProductItem>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Reads the response as a plain list of strings; the request adds nothing beyond what
    /// CreateRequest put in.
    /// </summary>
    public List<string> GetNameList()
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337370647)));
        return (List<string>)Deserializer.ReadValue(typeof(List<string>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Returns the service's boolean answer to a request that carries only the shared request info.
    /// </summary>
    public bool CheckFmAccess()
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337370665)));
        return (bool)Deserializer.ReadValue(typeof(bool), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// The server time comes back as a string, and no date parsing is done here.
    /// </summary>
    public string GetServerTime()
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337371082)));
        return (string)Deserializer.ReadValue(typeof(string), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Single-item form of GetProducts: the result is cast to one ProductItem, so a null result
    /// comes back as null.
    /// </summary>
    public ProductItem GetProduct(string productId)
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337371104)).AddAttribute(ResourceStrings.LookupString(-337369096), productId));
        return (ProductItem)Deserializer.ReadValue(typeof(ProductItem), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// buildingBaseId is sent as a long attribute, and the matching mappings come back as
    /// RevitFmRoomMapping entries.
    /// </summary>
    public List<RevitFmRoomMapping> GetRoomMappings(long buildingBaseId)
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337371011)).AddAttribute<long>(ResourceStrings.LookupString(-337371039), buildingBaseId));
        return (List<RevitFmRoomMapping>)Deserializer.ReadValue(typeof(List<RevitFmRoomMapping>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Reads the list of RPC_SystemAttribute records; the request carries only the shared request
    /// info.
    /// </summary>
    public List<RPC_SystemAttribute> GetSystemAttributes()
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337371063)));
        return (List<RPC_SystemAttribute>)Deserializer.ReadValue(typeof(List<RPC_SystemAttribute>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// The version is returned as a raw string without being compared to any client version here.
    /// </summary>
    public string GetApiVersion()
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337370959)));
        return (string)Deserializer.ReadValue(typeof(string), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Sends productId under a different attribute key than GetProduct and GetProducts use, then
    /// reads a bool.
    /// </summary>
    public bool HasProductAccess(string productId)
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337370980)).AddAttribute(ResourceStrings.LookupString(-337370999), productId));
        return (bool)Deserializer.ReadValue(typeof(bool), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Fire-and-forget on the result: the response element is discarded, so only an exception from
    /// ExecuteRequest would show a failure.
    /// </summary>
    public void SetUserName(string userName)
    {
        RequestDescriptor request = CreateRequest(ResourceStrings.LookupString(-337370881));
        ExecuteRequest(request.AddAttribute(ResourceStrings.LookupString(-337370908), userName));
    }

    /// <summary>
    /// The whole id list is serialized as one element, and the single answer is cast to
    /// RollbackResponseEnum, so the caller gets one outcome for all the ids together.
    /// </summary>
    public RollbackResponseEnum RollbackUploads(List<long> uploadIds)
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337370918)).AddSerialized<List<long>>(ResourceStrings.LookupString(-337370937), uploadIds));
        return (RollbackResponseEnum)Deserializer.ReadValue(typeof(RollbackResponseEnum), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Reports the service's own boolean answer. Reaching the server is a precondition for getting
    /// any answer at all.
    /// </summary>
    public bool IsConnected()
    {
        XElement response = ExecuteRequest(CreateRequest(ResourceStrings.LookupString(-337370322)));
        return (bool)Deserializer.ReadValue(typeof(bool), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Awaits FetchXmlAsync instead of calling ExecuteRequest, then reads the result the same way
    /// as UploadFmData.
    /// </summary>
    public async Task<bool> UploadFmDataAsync(FmUploadData uploadData)
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337369389)).AddSerialized<FmUploadData>(ResourceStrings.LookupString(-337370818), uploadData));
        return (bool)Deserializer.ReadValue(typeof(bool), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Like SetViewId, this awaits only the send and leaves the local viewId field unchanged.
    /// </summary>
    public async Task SetViewIdAsync(int viewId)
    {
        await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337370833)).AddAttribute<int>(ResourceStrings.LookupString(-337370863), viewId));
    }

    public async Task<string> GetModelNameAsync(long modelId)
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337370760)).AddAttribute<long>(ResourceStrings.LookupString(-337370789), modelId));
        return (string)Deserializer.ReadValue(typeof(string), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    public async Task<string> SubmitFmMetaDataAsync(FmMetaData metaData)
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337370811)).AddSerialized<FmMetaData>(ResourceStrings.LookupString(-337370706), metaData));
        return (string)Deserializer.ReadValue(typeof(string), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    public async Task<List<FmBuildingInfo>> GetFmBuildingsAsync()
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337370752)));
        return (List<FmBuildingInfo>)Deserializer.ReadValue(typeof(List<FmBuildingInfo>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    public async Task<List<ProductItem>> GetProductsAsync(string filter)
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337370723)).AddAttribute(ResourceStrings.LookupString(-337369096), filter));
        return (List<ProductItem>)Deserializer.ReadValue(typeof(List<ProductItem>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    public async Task<List<string>> GetNameListAsync()
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337370647)));
        return (List<string>)Deserializer.ReadValue(typeof(List<string>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    public async Task<bool> CheckFmAccessAsync()
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337370665)));
        return (bool)Deserializer.ReadValue(typeof(bool), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    public async Task<string> GetServerTimeAsync()
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337371082)));
        return (string)Deserializer.ReadValue(typeof(string), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    public async Task<ProductItem> GetProductAsync(string productId)
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337371104)).AddAttribute(ResourceStrings.LookupString(-337369096), productId));
        return (ProductItem)Deserializer.ReadValue(typeof(ProductItem), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Same keys and long attribute as GetRoomMappings; only the transport call is awaited.
    /// </summary>
    public async Task<List<RevitFmRoomMapping>> GetRoomMappingsAsync(long buildingBaseId)
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337371011)).AddAttribute<long>(ResourceStrings.LookupString(-337371039), buildingBaseId));
        return (List<RevitFmRoomMapping>)Deserializer.ReadValue(typeof(List<RevitFmRoomMapping>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    public async Task<List<RPC_SystemAttribute>> GetSystemAttributesAsync()
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337371063)));
        return (List<RPC_SystemAttribute>)Deserializer.ReadValue(typeof(List<RPC_SystemAttribute>), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    public async Task<string> GetApiVersionAsync()
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337370959)));
        return (string)Deserializer.ReadValue(typeof(string), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    public async Task<bool> HasProductAccessAsync(string productId)
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337370980)).AddAttribute(ResourceStrings.LookupString(-337370999), productId));
        return (bool)Deserializer.ReadValue(typeof(bool), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Awaits the send and discards the response, mirroring SetUserName.
    /// </summary>
    public async Task SetUserNameAsync(string userName)
    {
        await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337370881)).AddAttribute(ResourceStrings.LookupString(-337370908), userName));
    }

    /// <summary>
    /// Awaited form of RollbackUploads; the enum cast applies to the deserialized value after the
    /// await completes.
    /// </summary>
    public async Task<RollbackResponseEnum> RollbackUploadsAsync(List<long> uploadIds)
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337370918)).AddSerialized<List<long>>(ResourceStrings.LookupString(-337370937), uploadIds));
        return (RollbackResponseEnum)Deserializer.ReadValue(typeof(RollbackResponseEnum), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    public async Task<bool> IsConnectedAsync()
    {
        var response = await FetchXmlAsync(CreateRequest(ResourceStrings.LookupString(-337370322)));
        return (bool)Deserializer.ReadValue(typeof(bool), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// Element type of the list returned by GetFmBuildings. BimBuildingBaseId is a nullable long,
    /// unlike MasterId, so a missing value reads as null rather than zero.
    /// </summary>
    public class FmBuildingInfo
    {
        public string Location;
        public string Estate;
        public string Name;
        public string Address;
        public int MasterId;
        public long? BimBuildingBaseId;
    }

    /// <summary>
    /// Payload of SubmitFmMetaData. It bundles three flags and a building id with two mapping lists
    /// built from RevitFmRoomMapping and RoomLevelMapping.
    /// </summary>
    public class FmMetaData
    {
        public bool SubmitChanges;
        public bool ManualFmImport;
        public bool UpdateAreas;
        public long BuildingBaseId;
        public List<RevitFmRoomMapping> RoomMappings;
        public List<RoomLevelMapping> RoomLevelMappings;
    }

    /// <summary>
    /// Assigned to RequestInfo.Module. The numbers are explicit and have gaps (no 5, none from 19
    /// to 49 or from 56 to 96), and Unknown = 0 is what an unset Module field holds.
    /// </summary>
    public enum CalbedexFmModuleEnum
    {
        Unknown = 0,
        BuildingArchive = 1,
        SpaceManagement = 2,
        LeaseManagement = 3,
        Documentation = 4,
        BuildingInspection = 6,
        UserAdministration = 7,
        BuildingParts = 8,
        PreventiveMaintenance = 9,
        Energy = 10,
        EvacuationPlan = 11,
        HelpDesk = 12,
        Economy = 13,
        CompanyAdministration = 14,
        Projects = 15,
        Dashboard = 16,
        InventoryManagement = 17,
        Location = 18,
        BIMDocumentationStd = 50,
        BIMDocumentationPro = 51,
        OaMStd = 52,
        OaMPro = 53,
        HelpDeskStd = 54,
        HelpDeskPro = 55,
        AwsAdministration = 97,
        Settings = 98,
        System = 99,
    }

    /// <summary>
    /// Payload of UploadFmData and its async twin. It carries the model and building ids, the
    /// room-to-level mappings and a Commit3dFM block.
    /// </summary>
    public class FmUploadData
    {
        public List<long> BuildingModelIds;
        public long BuildingBaseId;
        public long BaseBuildingModelId;
        public List<RoomLevelMapping> RoomLevelMappings;
        public Commit3dFM BIMData;
    }

    /// <summary>
    /// Nested in FmUploadData as BIMData; the three bool flags default to false when they are left
    /// unset.
    /// </summary>
    public class Commit3dFM
    {
        public long ModelId;
        public long BuildingId;
        public bool Surroundings;
        public bool Gridlines;
        public bool Rooms;
    }

    /// <summary>
    /// Returned by GetProducts and GetProduct. The members marked DataMember(IsRequired = false)
    /// are the ones flagged as optional, while the unmarked members carry no such mark.
    /// </summary>
    public class ProductItem
    {
        public ProductTypeEnum Type;
        public string Name;
        public string ItemId;
        [DataMember(IsRequired = false)]
        public string SoldUnitId;
        public bool IsFavorite;
        public string PhotoUrl;
        public LongId SiteUserId;
        public bool Blocked;
        public bool HasFreeBim;
        public bool UserIsFreeBimAdmin;
        public bool MFARequired;
        [DataMember(IsRequired = false)]
        public bool IsInvitation;
        [DataMember(IsRequired = false)]
        public bool IsOwnerPortalUser;
        public DateTime LastUseDate;
        public string Link;
        [DataMember(IsRequired = false)]
        public string ProjectNumber;
    }

    /// <summary>
    /// Type of ProductItem.Type; because CalbedexBuild is 0, an unset Type reads as CalbedexBuild.
    /// </summary>
    public enum ProductTypeEnum
    {
        CalbedexBuild = 0,
        CalbedexFM = 1,
        CalbedexApartment = 2,
    }

    /// <summary>
    /// Element type of the list returned by GetSystemAttributes; Type uses
    /// RPC_SystemAttributeTypeEnum.
    /// </summary>
    public class RPC_SystemAttribute
    {
        public string TargetType;
        public int LayerFieldID;
        public string MatchName;
        public string ColumnName;
        public string Name;
        public RPC_SystemAttributeTypeEnum Type;
        public string MatchedAttributeName;
    }

    /// <summary>
    /// Numbering starts at 1, so a default value of 0 for an unset Type matches none of these
    /// members.
    /// </summary>
    public enum RPC_SystemAttributeTypeEnum
    {
        RoomName = 1,
        RoomNumber = 2,
        RoomCategory = 3,
        RoomSubCategory = 4,
        RoomUser = 5,
        RoomSubUser = 6,
    }

    /// <summary>
    /// Serialized into every request by CreateRequest. Its ViewID member is separate from the
    /// viewId field that CreateRequest passes to RequestDescriptor, and no code here copies one
    /// into the other.
    /// </summary>
    public class RequestInfo
    {
        public string Authentication;
        public CalbedexFmModuleEnum Module;
        public string ClientSoftwareName;
        public string ClientSoftwareVersion;
        [DataMember(IsRequired = false)]
        public bool EnabledImpersonatorChanges;
        [DataMember(IsRequired = false)]
        public int ViewID;
        public string ClientLanguageCode;
        [DataMember(IsRequired = false)]
        public string HelpDeskSessionId;
        [DataMember(IsRequired = false)]
        public string HelpDeskEmail;
        [DataMember(IsRequired = false)]
        public string HelpDeskAccessToken;
        [DataMember(IsRequired = false)]
        public string ClientSoftwareDisplayVersion;
        [DataMember(IsRequired = false)]
        public string MobilePlatform;
        [DataMember(IsRequired = false)]
        public string ClientTimeZone;
        [DataMember(IsRequired = false)]
        public VersionParser ClientVersion;
        [DataMember(IsRequired = false)]
        public bool ClientIsFmApp;
        [DataMember(IsRequired = false)]
        public bool ClientIsHelpDeskApp;
        public string Url;
        public string CustomerId;
        [DataMember(IsRequired = false)]
        public string FullRequestMethodName;
        [DataMember(IsRequired = false)]
        public string ShortRequestMethodName;
    }

    /// <summary>
    /// Pairs a name on the service side with a parameter name; used in FmMetaData.RoomMappings and
    /// returned by GetRoomMappings.
    /// </summary>
    public class RevitFmRoomMapping
    {
        public string CalbedexFmMatchName;
        public string RevitParameterName;
    }

    /// <summary>
    /// Result of RollbackUploads; UnknownError is 0 and is therefore also the value of an unset
    /// field of this type.
    /// </summary>
    public enum RollbackResponseEnum
    {
        UnknownError = 0,
        CommitInProgress = 1,
        UploadAlreadyCommitted = 2,
        RollbackSuccessful = 3,
    }

    /// <summary>
    /// Links a room id to a level id; the same type is shared by FmMetaData and FmUploadData.
    /// </summary>
    public class RoomLevelMapping
    {
        public string RoomUniqueId;
        public string LevelUniqueId;
    }

    /// <summary>
    /// Despite its name it only holds a list of version numbers, and no parsing happens in this
    /// class.
    /// </summary>
    public class VersionParser
    {
        public List<int> ClientVersionNumbers;
    }
}
