/*
 * Declares the shared enums, interfaces, delegates and string constants of the base library,
 * grouped into namespaces by feature: exports and imports, barcodes, communications,
 * customization, data collection, data objects, devices, filters and helper services. None of it
 * holds logic. The enums supply numeric codes that other code stores or compares, and the
 * interfaces fix the contracts that client-side and server-side implementations must meet. Several
 * interfaces are WCF service contracts, so their operation and one-way settings govern how calls
 * cross the wire. Most enums use implicit numbering, so a member's position fixes its value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.ServiceModel;
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;


namespace Fenvovia.Libs.Base
{
	/// <summary>
	/// Information is an alias for Info, and both equal 0. Parsing either name gives the same
	/// value, but ToString on 0 returns only one of the two names, so compare values rather than
	/// strings.
	/// </summary>
	public enum poActionLoggerItemKind
	{
		Info,
		Warning,
		Exception,
		Information = Info
	}
	public enum poApplicationType
	{
		Explorer,
		Server
	}
	public enum poAsyncStatus
	{
		Executing,
		Finished,
		Error
	}
	public enum poExceptionType
	{
		System,
		Application,
		Fenvovia
	}
	/// <summary>
	/// Numbering starts at 1 (Everyone 1, Group 2, User 3, Machine 4). An unassigned field of this
	/// type therefore holds 0, which matches no named member.
	/// </summary>
	public enum poExtMenuSetupItemKind
	{
		Everyone = 1,
		Group,
		User,
		Machine
	}
	public enum poObjectMethodKind
	{
		Server,
		Client,
		Both
	}
	public enum poSequentialGuidMode
	{
		Unknown,
		Simple,
		SQLServer
	}
	/// <summary>
	/// Members take implicit values 0 through 33 in declaration order, for example GlobalStorage 0,
	/// Temp 10 and HubChat 33. Inserting a member shifts every later value.
	/// </summary>
	public enum poSysDirectoryType
	{
		GlobalStorage,
		UserStorage,
		GlobalConfig,
		UserConfig,
		GlobalCache,
		UserCache,
		DocumentsStorage,
		SystemImportExport,
		TempAssemblies,
		TempInitialData,
		Temp,
		DatabasesExport,
		PrintTemp,
		ExportsImports,
		Daemons,
		SchemaCache,
		LicenseOverload,
		FirebirdBackups,
		Updates,
		CryptoKeys,
		Phone,
		Various,
		SetupVersions,
		Protocol,
		Chat,
		TempFiles,
		ScanSchemaCache,
		MemoryCache,
		MobileAppsDatabase,
		HybridApps,
		CefStorage,
		MailTemp,
		Extensions,
		HubChat
	}
	public enum poSysFileNameType
	{
		Schema,
		FirebirdVersion,
		OracleVersion
	}
	/// <summary>
	/// Each level is its own bit, so scales combine with |. For example, Database | Exception |
	/// Script is 0x1 + 0x10 + 0x80 = 0x91. None is 0, and HasFlag(None) is true for any value, so
	/// test for "no logging" with == None.
	/// </summary>
	[Flags]
	public enum poSysLogScale
	{
		None = 0x0,
		Database = 0x1,
		Low = 0x2,
		Normal = 0x4,
		High = 0x8,
		Exception = 0x10,
		Proxy = 0x20,
		ServerCycle = 0x40,
		Script = 0x80
	}
}
namespace Fenvovia.Libs.Base.AppExports
{
	public enum poDecimalFormatType
	{
		Default,
		NoDecimalSeparator
	}
	public enum poExportFilePart
	{
		Date,
		Time,
		UserName,
		ComputerName,
		Guid,
		DirAppExport,
		DirUsersDesktop,
		Year4,
		Year2,
		Month,
		Day
	}
	/// <summary>
	/// DelimFile is the same constant as Csv (2). A switch may list only one of the two, because
	/// duplicate case values do not compile.
	/// </summary>
	public enum poExportType
	{
		Xlsx,
		Txt,
		Csv,
		DelimFile = Csv
	}
	/// <summary>
	/// Default aliases SameLevel, value 0, which is also what an unassigned field of this type
	/// holds.
	/// </summary>
	public enum poMasterDetailLayout
	{
		SameLevel,
		NewSheetOrFile,
		Default = SameLevel
	}
	public enum poPaddingType
	{
		No,
		Left,
		Right
	}
	public enum poTrimType
	{
		No,
		Left,
		Right,
		LeftRight
	}
}
namespace Fenvovia.Libs.Base.AppImports
{
	public enum EnumType
	{
		Simple,
		YesNo,
		UnknownYesNo,
		DefaultYesNo
	}
	public enum poAppImportRecUpdKind
	{
		Insert,
		Update
	}
	public enum poAppImportStBehaviour
	{
		Insert,
		InsertOrUpdate,
		Update
	}
	public enum poAppImportStDataExtrType
	{
		CellName,
		CellID
	}
	public enum poAppImportStDrawerKind
	{
		Customer,
		Debtor
	}
	public enum poAppImportStExecMode
	{
		Client,
		Server
	}
	public enum poAppImportStKind
	{
		Excel,
		Database,
		CSV,
		PylonConnectivityAPI
	}
	public enum poAppImportStLogType
	{
		Information,
		Warning,
		Error
	}
	public enum poAppImportStTransferredToOrPayeeType
	{
		Supplier,
		Creditor
	}
}
namespace Fenvovia.Libs.Base.Barcodes
{
	/// <summary>
	/// None is 0, and the remaining glyphs run from 1 to 13 in declaration order (StartSetA 1,
	/// Shift 11, Stop 12, Terminal 13).
	/// </summary>
	public enum Code128SpecialGlyph
	{
		None,
		StartSetA,
		StartSetB,
		StartSetC,
		SwitchToA,
		SwitchToB,
		SwitchToC,
		Func1,
		Func2,
		Func3,
		Func4,
		Shift,
		Stop,
		Terminal
	}
	/// <summary>
	/// Root of the barcode glyph hierarchy. IBarGlyph adds a short BitEncoding, and two interfaces
	/// derive from it: IVaryLengthGlyph adds BitEncodingWidth and IBinaryPitchGlyph adds
	/// WidthEncoding. A type may implement either one or both.
	/// </summary>
	public interface IGlyph
	{
		char Character { get; }
	}
	public interface IBarGlyph : IGlyph
	{
		short BitEncoding { get; }
	}
	public interface IVaryLengthGlyph : IBarGlyph, IGlyph
	{
		short BitEncodingWidth { get; }
	}
	public interface IBinaryPitchGlyph : IBarGlyph, IGlyph
	{
		short WidthEncoding { get; }
	}
}
namespace Fenvovia.Libs.Base.Communications
{
	/// <summary>
	/// WCF request-reply contract. SessionMode.Allowed lets the binding decide whether calls share
	/// a session, and Invoke answers each request contract with one result contract.
	/// </summary>
	[ServiceContract(SessionMode = SessionMode.Allowed)]
	public interface IpoHostService
	{
		[OperationContract]
		poHostServiceResultContract Invoke(poHostServiceRequestContract request);
	}
	[ServiceContract]
	public interface IpoWebHostService
	{
		/// <summary>
		/// Maps the call to HTTP POST on the relative path "invoke". The UriTemplate binds no
		/// variables, so key, data and compressed come from the request body, and the reply is a
		/// raw Stream rather than a serialized contract.
		/// </summary>
		[OperationContract]
		[System.ServiceModel.Web.WebInvoke(Method = "POST", UriTemplate = "invoke")]
		System.IO.Stream invoke(string key, string data, bool compressed);
	}
	/// <summary>
	/// Operations the server calls on the client over a duplex channel.
	/// </summary>
	[ServiceContract]
	public interface IpoHostDuplexServiceCallback
	{
		/// <summary>
		/// Because the operation is one-way, the server sends the result without waiting for a
		/// reply, which is also why the method must return void.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void CallbackInvoke(poHostServiceResultContract resultContract);
	}
	/// <summary>
	/// CallbackContract ties this service to IpoHostDuplexServiceCallback, so it needs a
	/// duplex-capable binding.
	/// </summary>
	[ServiceContract(SessionMode = SessionMode.Allowed, CallbackContract = typeof(IpoHostDuplexServiceCallback))]
	public interface IpoHostDuplexService
	{
		[OperationContract]
		poHostServiceResultContract Invoke(poHostServiceRequestContract request);

		/// <summary>
		/// The caller gets no reply on this call. The only operation this contract pair offers for
		/// sending data back to the client afterwards is CallbackInvoke.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void InvokeOneWay(poHostServiceRequestContract request);
	}
	public enum poChatAudioCommand
	{
		None,
		Stop,
		Start
	}
	public enum poChatCallDirection
	{
		None,
		Incoming,
		Outgoing
	}
	public enum poChatCallStatus
	{
		None,
		Offering,
		Connect,
		Disconnect,
		Busy
	}
	/// <summary>
	/// Play aliases Start (2), so both names denote the same command.
	/// </summary>
	public enum poChatCameraCommand
	{
		None,
		Stop,
		Start,
		Resume,
		Pause,
		Play = Start
	}
	public enum poChatComMessageAction
	{
		None,
		Alive,
		Connect,
		Disconnect,
		Calling,
		Answer,
		HangUp,
		CameraUsage,
		AudioUsage,
		PostMessage,
		PostCamera,
		PostAudio,
		Typing,
		ReadMessage,
		PostUserStatus
	}
	public enum poChatMessageState
	{
		Unread,
		Read
	}
	/// <summary>
	/// Connecting is -1, which makes Online 0 and the value an unassigned field of this type holds.
	/// The rest follow as Offline 1, Away 2 and DoNotDisturb 3.
	/// </summary>
	public enum poChatUserStatus
	{
		Connecting = -1,
		Online,
		Offline,
		Away,
		DoNotDisturb
	}
	public enum poPhoneComMessageAction
	{
		None,
		Alive,
		GetPhoneLines,
		CreateCall,
		AnswerCall,
		CloseCall,
		PendingCall,
		OutgoingCall,
		IncomingCall,
		ConnectedCall,
		DisconnectedCall,
		FailedCall,
		GetClientMessage,
		GetAllPhoneLinesStatus,
		OwnerInformation,
		ClientBreakConnection,
		BlindTransferCall,
		TransferCall,
		FinishTransferCall,
		BlockTransferCall,
		HoldCall,
		UnholdCall
	}
	public enum poPhoneComMessageFailure
	{
		None,
		BadNumber,
		BusyNumber,
		BusyPhoneDevice
	}
	public enum poPhoneComMessageOwner
	{
		None,
		Client,
		Server
	}
	public enum poPhoneComType
	{
		MSMQ,
		WCF
	}
}
namespace Fenvovia.Libs.Base.Customization
{
	/// <summary>
	/// The client-side and server-side attributes both name poCustomObjectsHelper under the same
	/// key, so both sides point at one implementation type.
	/// </summary>
	[poServiceObjectClient("Fenvovia", typeof(CustomObjects.poCustomObjectsHelper))]
	[poServiceObjectServer("Fenvovia", typeof(CustomObjects.poCustomObjectsHelper))]
	public interface IpoCustomObjectsHelper
	{
		poCustomizationCustomObjectData Get(string objectKey);

		/// <summary>
		/// The object key is returned through the out parameter alongside the data found for the
		/// form slot. GetMasterByFormSlot follows the same pattern.
		/// </summary>
		poCustomizationCustomObjectData GetArrayByFormSlot(short formSlot, out string objectKey);

		poCustomizationCustomObjectData GetMasterByFormSlot(short formSlot, out string objectKey);

		/// <summary>
		/// There are two overloads: this one also hands back the dataset extensions through an out
		/// parameter, and the other returns only the DataSet.
		/// </summary>
		DataSet CreateDataSet(poCustomizationCustomObjectData customizationData, out poCustomDataSetExtensions datasetExt);

		DataSet CreateDataSet(poCustomizationCustomObjectData customizationData);

		List<poSchemaDbTable> GetOrderedTables(poCustomizationCustomObjectData customizationData, bool ascendingOrder);

		void Clear();

		string GetObjectLogicName(short kind, short formSlot);

		short GetMaxFormSlot();
	}
	public enum poCustomDetailDisplayEnum
	{
		Grid,
		GridWithControls
	}
	public enum poCustomizationBusinessLogicDataItemKind
	{
		Before,
		After,
		Replace
	}
}
namespace Fenvovia.Libs.Base.Daemons
{
	public interface IpoDaemon
	{
		void Start();

		void Stop();

		bool Active { get; }

		string Description { get; }

		string Name { get; }
	}
}
namespace Fenvovia.Libs.Base.DataCollector
{
	public enum poColCaptionsInReportEnum
	{
		InHeader,
		NextToField,
		CustomCaption,
		None
	}
	public enum poColDuplicatesEnum
	{
		Show,
		Hide
	}
	public enum poColHorzAlignEnum
	{
		System,
		Left,
		Center,
		Right,
		Justify
	}
	public enum poFilterFieldKindEnum
	{
		Field,
		Expression
	}
	public enum poFilterItemBehavior
	{
		Default,
		Custom,
		User
	}
	public enum poFilterItemCtrlEnum
	{
		Equal,
		Greater,
		Less
	}
	/// <summary>
	/// Members carry sequential values 0 to 9 (SuggestDateRange 0, GreaterLess 9), not bit values,
	/// so a variable of this type holds one member at a time.
	/// </summary>
	public enum poFilterItemFlags
	{
		SuggestDateRange,
		NoMultiCheck,
		VarCharSize,
		LikeOnlyRight,
		IsUserLookUp,
		SuggestTime,
		LikeOnlyLeft,
		StringEquals,
		ProposeDate,
		GreaterLess
	}
	public enum poFilterItemRequiredKind
	{
		None,
		Equal,
		Greater,
		Less,
		GreaterLess,
		GreaterEqual,
		LessEqual,
		EqualGreaterLess
	}
	/// <summary>
	/// Normal aliases Equal (0), which is also the value of an unassigned field.
	/// </summary>
	public enum poFilterItemWhereKindEnum
	{
		Equal,
		Greater,
		Less,
		Like,
		In,
		InLike,
		Normal = Equal
	}
	/// <summary>
	/// Values are positional: Custom is 14, Today1MonthForward 15 and YearNext 26. Any code that
	/// keeps these numbers depends on the declaration order staying fixed.
	/// </summary>
	public enum poFilterModelDatePeriod
	{
		Today,
		Yesterday,
		WeekCurr,
		WeekPrev,
		MonthCurr,
		MonthPrev,
		TrimesterCurr,
		TrimesterPrev,
		SemesterCurr,
		SemesterPrev,
		Today1MonthBack,
		Today3MonthBack,
		Today6MonthBack,
		Today12MonthBack,
		Custom,
		Today1MonthForward,
		Today3MonthForward,
		Today6MonthForward,
		Today12MonthForward,
		Tomorrow,
		WeekNext,
		MonthNext,
		TrimesterNext,
		SemesterNext,
		YearCurr,
		YearPrev,
		YearNext
	}
	public enum poGroupHeaderFormatEnum
	{
		CaptionAndValue,
		Value
	}
	public enum poGroupTotalsFormatEnum
	{
		CaptionAndTotal,
		Total,
		Nothing,
		ValueAndTotal,
		Value
	}
	public enum poPivotAreaTypeEnum
	{
		None,
		RowArea,
		ColumnArea,
		FilterArea,
		DataArea
	}
	public enum poPrevTotalSumBehaviorEnum
	{
		None,
		Include,
		Seperatelly
	}
	public enum poReportKind
	{
		Custom,
		ERG,
		Report,
		CustomFinData,
		CustomMasterData
	}
	/// <summary>
	/// Empty aliases None (0), so both names compare equal.
	/// </summary>
	public enum poRunningTotalEnum
	{
		None,
		Band,
		Page,
		Report,
		Empty = None
	}
	public enum poShowConditionEnum
	{
		None,
		IfPositive,
		IfNegative
	}
	public enum poSortingItemDirection
	{
		Ascending,
		Descending
	}
	/// <summary>
	/// Empty aliases None (0), the same pattern as poRunningTotalEnum.
	/// </summary>
	public enum poSummaryTypeEnum
	{
		None,
		Count,
		Sum,
		Min,
		Max,
		Average,
		Empty = None
	}
	public enum poViewerKindEnum
	{
		Unknown,
		Grid,
		Report,
		Pivot,
		Export
	}
}
namespace Fenvovia.Libs.Base.DataInfos
{
	public enum SortDirection
	{
		Ascending,
		Descending
	}
	/// <summary>
	/// NoChange aliases Unchanged (0).
	/// </summary>
	public enum poDataInfoState
	{
		Unchanged,
		Added,
		Modified,
		Deleted,
		NoChange = Unchanged
	}
	public enum poDropDownEditType
	{
		None,
		WithPopup,
		WithInline
	}
	public enum poFilterOperator
	{
		Equal,
		Greater,
		Less,
		NotEqual,
		Contains,
		BeginsWith,
		EndsWith,
		Between,
		LessOrEqual,
		GreaterOrEqual
	}
	public enum poListViewFieldType
	{
		String,
		Integer,
		Decimal,
		Date,
		DateTime,
		YesNo,
		Lookup
	}
}
namespace Fenvovia.Libs.Base.DataObjects
{
	public delegate void poAfterAddDataObjectEventHandler(poDataObjectsCollection collection, poDataObject dataObject);
	/// <summary>
	/// Takes the same arguments as poPropertyChangedEventHandler plus a trailing isEnabled flag. In
	/// both delegates the new value comes before the previous one.
	/// </summary>
	public delegate void poPropertyChangedEventExtensionHandler(poDataObject dataObject, string propertyName, object value, object oldValue, bool isEnabled);
	public delegate void poPropertyChangedEventHandler(poDataObject dataObject, string propertyName, object value, object oldValue);
	/// <summary>
	/// Gives access to properties by name. GetValue&lt;T&gt; and GetOriginalValue&lt;T&gt; return a
	/// property's current or original value as T, the Enum variants serve enum-typed properties,
	/// and SetValueEnum&lt;T&gt; still takes its value as object.
	/// </summary>
	public interface IpoDataObject
	{
		T GetValueEnum<T>(string propertyName);

		object GetValue(string propertyName);

		void SetValueEnum<T>(string propertyName, object value);

		void SetValue(string propertyName, object value);

		T GetValue<T>(string propertyName);

		T GetOriginalValue<T>(string propertyName);

		object GetOriginalValue(string propertyName);

		poDataObject DataObject { get; }

		void RefreshDecs(string propertyName);
	}
	public enum poDataObjectsGetPathFilterKind
	{
		Equal,
		In,
		NotEqual,
		NotIn,
		IsNull,
		IsNotNull,
		GreaterOrEqual,
		LessOrEqual,
		Greater,
		Less,
		Like,
		InTempRecsWithProcessID
	}
	/// <summary>
	/// Detached is 4, after Deleted. Unchanged is 0 and is the default.
	/// </summary>
	public enum poDataObjectState
	{
		Unchanged,
		New,
		Modified,
		Deleted,
		Detached
	}
	public enum poDataObjectFlags
	{
		RevisionField,
		SignatureFields
	}
}
namespace Fenvovia.Libs.Base.Devices
{
	/// <summary>
	/// OpenSetup takes and returns the setup as raw bytes, and its args parameter defaults to null,
	/// so callers may leave it out. Validate reports its findings through a poActionLogger rather
	/// than a bool.
	/// </summary>
	public interface IpoDevice
	{
		string ID { get; }

		string Description { get; }

		poDeviceType DeviceType { get; }

		string DeviceCategory { get; }

		byte[] OpenSetup(byte[] adata, poFormArgs args = null);

		poActionLogger Validate(string id, string name, string deviceType, string deviceID, byte[] data, bool isNew);

		bool IsCompatible(string id);
	}
	public enum poDeviceType
	{
		Generic,
		Display,
		Scale,
		StandaloneDisplayer,
		ScaleExport,
		FiscalSystem,
		FiscalSign,
		Scanner,
		Capi,
		eftPos,
		WebPrintingService,
		ElectronicSignature,
		PriceCheckerListener
	}
}
namespace Fenvovia.Libs.Base.ExtRules
{
	public enum poExtRuleDomain
	{
		None,
		Simple,
		Complex
	}
	public enum poExtRuleKind
	{
		None,
		RequiredValue,
		WarningIfEmtpy,
		DefaultValue,
		If,
		ifElse,
		Exception
	}
}
namespace Fenvovia.Libs.Base.Extensibility
{
	/// <summary>
	/// These are const fields, so each caller's assembly has the string copied in at compile time.
	/// Changing a value here does not reach a caller until that caller is rebuilt.
	/// </summary>
	public static class poExtensionKind
	{
		public const string Explorer = "Fenvovia.Explorer";

		public const string SchemaDbTable = "Fenvovia.SchemaDbTable";

		public const string DataObjectsCollection = "Fenvovia.DataObjectsCollection";

		public const string Form = "Fenvovia.Form";

		public const string ExplorerEnv = "Fenvovia.ExplorerEnv";

		public const string SyncDatabase = "Fenvovia.SyncDatabase";

		public const string Browser = "Fenvovia.Browser";

		public const string TouchControl = "Fenvovia.TouchControl";

		public const string PrintDocs = "Fenvovia.PrintDocs";

		public const string ObjectLogicMethod = "Fenvovia.ObjectLogicMethod";

		public const string PresenterMethod = "Fenvovia.PresenterMethod";

		public const string ActionForm = "Fenvovia.ActionForm";

		public const string ExplorerMenu = "Fenvovia.ExplorerMenu";
	}
}
namespace Fenvovia.Libs.Base.Filters
{
	/// <summary>
	/// Each clause is a separate bit, 0x1 through 0x8000, sixteen in all, so a set of clauses
	/// combines with |. For example, Equals | DoesNotEqual | IsNull is 0x1003. NA aliases None (0).
	/// </summary>
	[Serializable]
	[Flags]
	public enum poClauseType
	{
		None = 0x0,
		Equals = 0x1,
		DoesNotEqual = 0x2,
		Greater = 0x4,
		GreaterOrEqual = 0x8,
		Less = 0x10,
		LessOrEqual = 0x20,
		Contains = 0x40,
		DoesNotContain = 0x80,
		BeginsWith = 0x100,
		EndsWith = 0x200,
		Like = 0x400,
		NotLike = 0x800,
		IsNull = 0x1000,
		IsNotNull = 0x2000,
		AnyOf = 0x4000,
		NoneOf = 0x8000,
		NA = None
	}
	[Serializable]
	public enum poFilterKind
	{
		None,
		Equal,
		GreaterEqual,
		LessEqual,
		In
	}
}
namespace Fenvovia.Libs.Base.Helpers
{
	/// <summary>
	/// Every member takes a domain string. GetExcludeFields returns a single string, while the
	/// other three return lists.
	/// </summary>
	public interface IpoImportExportCollectionExtender
	{
		List<poDbTableFieldInfo> GetExtendedFields(string domain);

		List<string> GetExtendedIndexes(string domain);

		List<string> GetNonVisibleFields(string domain);

		string GetExcludeFields(string domain);
	}
	/// <summary>
	/// Write is a request-reply operation, not one-way, so a caller waits until the service
	/// answers.
	/// </summary>
	[ServiceContract]
	public interface IpoLoggerChannel
	{
		[OperationContract]
		void Write(long id, string processName, string category, string message, TimeSpan time);
	}
	/// <summary>
	/// InvokeMethod receives the method's name, its reflection info, its arguments and a delegate
	/// that performs the call itself. An implementation therefore decides whether and when to run
	/// that delegate and which object to return.
	/// </summary>
	public interface IpoObjectMethodsCustomization
	{
		object InvokeMethod(string methodName, MethodInfo methodInfo, object[] methodArgs, Func<object> method);

		bool IsEmpty { get; }
	}
	/// <summary>
	/// The server attribute names LocalProcessLocks and the client attribute names
	/// ProxyProcessLocks, so this interface is backed by a different type on each side.
	/// </summary>
	[poServiceObjectServer("Fenvovia", typeof(ProcessLocking.Local.LocalProcessLocks))]
	[poServiceObjectClient("Fenvovia", typeof(ProcessLocking.Remote.ProxyProcessLocks))]
	public interface IpoProcessLocks
	{
		List<poProcessLocksItem> GetItems();

		string StartProcess(string kind, short timeout, string description, short perc);

		void FinishProcess(string processID, object data);

		void ExceptionProcess(string processID, Exception ex);

		void UpdateProcess(string processID, short perc, string step);

		void AppendProcess(string processID, short perc, string step);

		void UpdateProcessCurrent(string processID, long current, string step);

		bool ProcessIsRunning(string kind);

		string RunningProcess(string kind);

		string GetProcessUser(string processID);

		void DeleteAll();

		void DeleteProcess(string processID);

		void ProcessPermanentLock(string processID, string kind, string description);

		bool PermanentLockExists(string processID);

		void ProcessUnlockPermanent(string processID);

		byte[] GetData(string processID);
	}
	public interface IpoProcessMessageBroker
	{
		void ProcessMessageBroker(poMessageBrokerArgs args);
	}
	/// <summary>
	/// Pairs a local server type with a proxy client type, the same as IpoProcessLocks. Progress
	/// can be reported as a short percentage through perc, or as long counts through the WithTotal
	/// members.
	/// </summary>
	[poServiceObjectServer("Fenvovia", typeof(Processes.Local.poProcessesStorageLocal))]
	[poServiceObjectClient("Fenvovia", typeof(Processes.Proxy.poProcessesStorageProxy))]
	public interface IpoProcessesStorage
	{
		List<poProcessesStorageItem> GetItems();

		string StartProcess(string kind, poAsyncHandle asyncHandle, string description, short perc);

		string StartProcess(string kind, poAsyncHandle asyncHandle, string description, short perc, string step);

		string StartProcessWithTotal(string kind, poAsyncHandle asyncHandle, string description, long totalCount);

		string StartProcessWithTotal2(string kind, poAsyncHandle asyncHandle, string description, long totalCount);

		void FinishProcess(string id, object data);

		void ExceptionProcess(string id, Exception ex);

		void UpdateProcess(string id, short perc, string step);

		void AppendProcess(string id, short perc, string step);

		void AppendProcessTotal(string id, long totalNo);

		void AppendProcessWithTotal(string id, short perc, string step, long currentNo);

		/// <summary>
		/// Returns both counters through out parameters instead of a result object.
		/// </summary>
		void GetProcessWithTotal(string id, out long currentNo, out long totalNo);

		void UpdateProcessCurrent(string id, long current, string step);

		string RunningProcess(string kind);

		string RunningProcess(string kind, string step);

		bool RunningProcessCheck(string id);

		string GetProcessUser(string id);

		short GetProcessStatus(string id);

		DataSet GetProcessState(string id);

		string GetProcessAsyncHandle(string id);

		void DeleteAll();

		void DeleteProcess(string id);

		/// <summary>
		/// GetData and PostData move a process's payload as a raw byte array.
		/// </summary>
		byte[] GetData(string id);

		void PostData(string id, byte[] data);
	}
	public enum poAdvancedSearchResultKind
	{
		Normal,
		Exception,
		Custom
	}
	public enum poAnalServicesAttributeSourceEnum
	{
		Owned,
		RelTable,
		RelQuery
	}
	public enum poAnalServicesAttributeTypeEnum
	{
		Key,
		Regular
	}
	public enum poAnalServicesDateKindEnum
	{
		Date,
		Week,
		Month,
		Trimester,
		Quarter,
		HalfYear,
		Year
	}
	public enum poAnalServicesMeasureAggregateTypeEnum
	{
		Sum,
		Count,
		DistinctCount,
		Min,
		Max
	}
	public enum poAnalServicesMeasureFormatTypeEnum
	{
		Number,
		Percent,
		YesNo,
		Date,
		Time,
		DateTime
	}
	public enum poAnalServicesQueryTypeEnum
	{
		Dimension,
		CubeData
	}
	/// <summary>
	/// Backed by uint and bit-valued, so flags combine with |. For example, Guest | DisableLog is
	/// 0x9, and None (0) means no flag is set.
	/// </summary>
	[Flags]
	public enum poAppContextFlags : uint
	{
		None = 0x0,
		Guest = 0x1,
		Administrator = 0x2,
		Embedded = 0x4,
		DisableLog = 0x8
	}
	/// <summary>
	/// Normal | Visible gives 0x3, and the two members can be tested independently.
	/// </summary>
	[Flags]
	public enum poAppContextMode : uint
	{
		None = 0x0,
		Normal = 0x1,
		Visible = 0x2
	}
	/// <summary>
	/// Bit-valued like poAppContextFlags, so DatabaseSync | DatabaseCreate is 0x6.
	/// </summary>
	[Flags]
	public enum poAppContextState : uint
	{
		None = 0x0,
		Normal = 0x1,
		DatabaseSync = 0x2,
		DatabaseCreate = 0x4
	}
	public enum poCommandLineParserArgKind
	{
		Argument,
		Option
	}
	/// <summary>
	/// poScriptCustomFilterOperEnum lists the same members in the same order, so each name has the
	/// same value in both (Equal 0 through IsNotNull 8). They are still separate types and need an
	/// explicit cast between them.
	/// </summary>
	[Serializable]
	public enum poCustomReportFilterOperEnum
	{
		Equal,
		NotEqual,
		Like,
		GreaterOrEqual,
		LessOrEqual,
		In,
		NotIn,
		IsNull,
		IsNotNull
	}
	/// <summary>
	/// Plain and W-prefixed parts alternate, so UserPartN has the value 2(N-1) and its W partner
	/// the next odd number. For example, UserPart2 is 2 and WUserPart2 is 3.
	/// </summary>
	public enum poCustomReportUserPartEnum
	{
		UserPart1,
		WUserPart1,
		UserPart2,
		WUserPart2,
		UserPart3,
		WUserPart3
	}
	/// <summary>
	/// Remote aliases Azure (1). NotAvailable is 0 and is the default.
	/// </summary>
	public enum poDataCenterType
	{
		NotAvailable,
		Azure,
		Remote = Azure
	}
	public enum poDataMetadataModelItemKind
	{
		FirstTime,
		Updated,
		OnlyNew
	}
	public enum poDataType
	{
		String,
		Int16,
		Int32
	}
	/// <summary>
	/// Yes is 0, so an unassigned result of this type reads as Yes rather than Cancel (3).
	/// </summary>
	public enum poDialogRes
	{
		Yes,
		No,
		Ok,
		Cancel
	}
	public enum poEntityAction
	{
		New,
		Delete
	}
	/// <summary>
	/// The only member is 1, so the default value 0 has no name.
	/// </summary>
	public enum poImportExportDomain
	{
		ImportExportExcel = 1
	}
	public enum poLogItemKind
	{
		Log,
		Warning,
		Information
	}
	public enum poPdaReportExecOutput
	{
		PDF,
		HTML,
	}
	public enum poPhoneAction
	{
		Call,
		Close,
		Answer,
		BlindTransfer,
		Transfer,
		FinishTransfer,
		BlockTransfer,
		Hold,
		Unhold
	}
	/// <summary>
	/// Unknown is -1, which makes Calling 0 and the value of an unassigned field. The rest run from
	/// Connect 1 to Server 8.
	/// </summary>
	public enum poPhoneCallStatus
	{
		Unknown = -1,
		Calling,
		Connect,
		Completed,
		BusyNumber,
		BadNumber,
		UnknownFailure,
		Hold,
		BlindTransfer,
		Server
	}
	public enum poPhoneCallType
	{
		Missed,
		Incoming,
		Outgoing,
		Forwarded,
		Connect,
		Disconnect
	}
	public enum poPhoneConnectionStatus
	{
		None,
		Connecting,
		Connected,
		Failed,
		Stopped,
		Available,
		Away
	}
	public enum poPhoneUserStatus
	{
		Online,
		DoNotDisturd
	}
	public enum poProtocolObjType
	{
		Email,
		Folder,
		File
	}
	public enum poProtocolsStgTypeEnum
	{
		None,
		FTP,
		Shared,
		Database
	}
	public enum poRecipientRole
	{
		To,
		Cc,
		Bcc
	}
	[Serializable]
	public enum poScriptCustomFilterOperEnum
	{
		Equal,
		NotEqual,
		Like,
		GreaterOrEqual,
		LessOrEqual,
		In,
		NotIn,
		IsNull,
		IsNotNull
	}
	public enum poTaskActionTypeEnum
	{
		All,
		Static_FlowType,
		Static_Flow,
		Dyn_All,
		Dyn_Domain,
		Dyn_FlowType,
		Flow_Admin_All,
		Flow_Admin_Domain,
		Flow_Admin_FlowType
	}
	public enum poTaskTypeEnum
	{
		Static,
		Dynamic,
		AdvDynamic
	}
	public enum poTraceKind
	{
		Generic,
		Method,
		ChannelAuthManager,
		Database,
		Proxy,
		ServerCall,
		Script
	}
	public enum poTraceLevel
	{
		Info,
		Warning,
		Critical
	}
	public enum poTraceState
	{
		Closed,
		Opened,
		TemporaryFault,
		Fault
	}
	public enum poWinSchedulerMonthlyTriggerType
	{
		Dates,
		Week
	}
	/// <summary>
	/// Hex and decimal literals are mixed: 0xA is 10, 0xF is 15, 0x1E is 30, 0x2D is 45, 0x3C
	/// (Hour) is 60 and 0x78 (TwoHours) is 120. SixHours 360, HalfDay 720 and Day 1440 are 6, 12
	/// and 24 times Hour. Infinite is -1 and Zero has no member.
	/// </summary>
	public enum poWinSchedulerRepetion
	{
		Infinite = -1,
		One = 1,
		Two = 2,
		Three = 3,
		Four = 4,
		Five = 5,
		Ten = 0xA,
		Fifteen = 0xF,
		Thirty = 0x1E,
		FortyFive = 0x2D,
		Hour = 0x3C,
		TwoHours = 0x78,
		SixHours = 360,
		HalfDay = 720,
		Day = 1440
	}
	public enum poWinSchedulerTaskKind
	{
		Once,
		Daily,
		Weekly,
		Monthly
	}
}
