/*
 * Defines the data contracts that the ISkylightLaunch operations take and return, all serialized
 * by DataContractSerializer under Constants.SkylightLaunchNamespace except Message and
 * MessageStyle. A prepare request carries identity fields and opaque byte arrays. The app variant
 * adds a nested graph: ResourceDetails holds AppDetails, which holds ConfiguredFtaList. The reply
 * returns a result plus four port numbers. Logoff, disconnect and message requests name a session
 * by SessionKey with a wait time. A notification event wraps a session entry and an app entry,
 * each embedding a SkylightAgentSessionData snapshot. Request, reply, fault and event wrappers
 * implement IExtensibleDataObject and keep unknown elements across a round trip; the session
 * snapshot, notification entries and audit record do not, so such elements are dropped when read.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Net.Security;
using System.Collections.Generic;
namespace Obrotro.Cds.Protocol.Skylight
{
    /// <summary>
    /// Sent as the detail of the typed fault that every ISkylightLaunch operation declares. Both
    /// members are always written. An unset Reason goes out as InvalidArgument, since that is
    /// ErrorType's only member and carries the implicit value 0.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)] 
    public class SkylightFault : IExtensibleDataObject
    {
        /// <summary>
        /// Stores elements the serializer read but could not map to a member, so they can be
        /// written back out on the next serialization.
        /// </summary>
        private ExtensionDataObject extData;
        private ErrorType reason;
        private string message;

        /// <summary>
        /// Not a DataMember, so it has no element of its own. DataContractSerializer fills it
        /// through IExtensibleDataObject on read and replays its contents on write.
        /// </summary>
        public ExtensionDataObject ExtensionData
        {
            get { return extData; }
            set { extData = value; }
        }

        [DataMember]
        public ErrorType Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        [DataMember]
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
    }


    /// <summary>
    /// Nested inside SkylightPrepareAppRequest.ResourceDetails. A null BrowserName or ResourceType
    /// is still written as a nil element, while a null AppDetails is omitted because of
    /// EmitDefaultValue false.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public class SkylightResourceDetails : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public string BrowserName { get; set; }

        [DataMember]
        public string ResourceType { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public SkylightAppDetails AppDetails { get; set; }
    }

    /// <summary>
    /// Application description for an app prepare request. The booleans and Encryption keep
    /// EmitDefaultValue true, so false and 0 are written explicitly. Only CommandLineArguments,
    /// WorkingDirectory and ConfiguredFtaList vanish from the wire when null.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public class SkylightAppDetails : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public bool AudioRequired { get; set; }

        /// <summary>
        /// A plain int, not SkylightEncryptionLevel, so any number passes through serialization
        /// without an enum check.
        /// </summary>
        [DataMember]
        public int Encryption { get; set; }

        [DataMember]
        public bool WaitForPrinterCreation { get; set; }

        [DataMember]
        public string CommandLineExecutable { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CommandLineArguments { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string WorkingDirectory { get; set; }

        [DataMember]
        public string CpuPriorityLevel { get; set; }

        /// <summary>
        /// Null omits the element, but an empty list is still written as an empty element. A
        /// receiver thus reads null for "not sent" and an empty list for "none".
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public IList<SkylightConfiguredFta> ConfiguredFtaList { get; set; }

        /// <summary>
        /// Always written; null goes out as a nil element and reads back as null, not as an empty
        /// list.
        /// </summary>
        [DataMember]
        public IList<string> AllowedUsers { get; set; }
    }

    /// <summary>
    /// One ConfiguredFtaList entry. All five strings are always written, with nulls as nil. With no
    /// Order set, the wire order is alphabetical: Description, Extension, Handler, MimeType,
    /// OpenArguments.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public class SkylightConfiguredFta : IExtensibleDataObject
    {
        private ExtensionDataObject m_ExtData;
        private string m_Extension;
        private string m_OpenArguments;
        private string m_Handler;
        private string m_Description;
        private string m_MimeType;

        public ExtensionDataObject ExtensionData
        {
            get { return m_ExtData; }
            set { m_ExtData = value; }
        }

        [DataMember]
        public string Extension
        {
            get { return m_Extension; }
            set { m_Extension = value; }
        }

        [DataMember]
        public string OpenArguments
        {
            get { return m_OpenArguments; }
            set { m_OpenArguments = value; }
        }

        [DataMember]
        public string Handler
        {
            get { return m_Handler; }
            set { m_Handler = value; }
        }

        [DataMember]
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        [DataMember]
        public string MimeType
        {
            get { return m_MimeType; }
            set { m_MimeType = value; }
        }
    }

    /// <summary>
    /// Input to PrepareSession. Only Timeout is always written. Other members are dropped when
    /// null, and SessionKey is dropped when it equals Guid.Empty, so a missing key reads back as
    /// Guid.Empty.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public class SkylightPrepareRequest : IExtensibleDataObject
    {
        private ExtensionDataObject extData;
        private int timeout;
        private string userName;
        private string domain;
        private string userSid;
        /// <summary>
        /// The property stores and returns the caller's array reference without copying or clearing
        /// it. Byte arrays travel as base64 text.
        /// </summary>
        private byte[] encryptedPassword;
        private byte[] logonticketHash;
        private byte[] launchRefHash;
        /// <summary>
        /// Opaque byte array. Only null counts as the default here, so an empty array is still
        /// written, as an empty element.
        /// </summary>
        private byte[] lmode;
        private Guid sessionKey;

        public ExtensionDataObject ExtensionData
        {
            get { return extData; }
            set { extData = value; }
        }

        /// <summary>
        /// No unit or range check happens here. A value of 0 is still sent because EmitDefaultValue
        /// stays true.
        /// </summary>
        [DataMember]
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        [DataMember(IsRequired=false, EmitDefaultValue=false)]
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        [DataMember(IsRequired=false, EmitDefaultValue=false)]
        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }

        [DataMember(IsRequired=false, EmitDefaultValue=false)]
        public byte[] EncryptedPassword
        {
            get { return encryptedPassword; }
            set { encryptedPassword = value; }
        }

        [DataMember(IsRequired=false, EmitDefaultValue=false)]
        public string UserSid
        {
            get { return userSid; }
            set { userSid = value; }
        }

        [DataMember(IsRequired=false, EmitDefaultValue=false)]
        public byte[] LogonTicketHash
        {
            get { return logonticketHash; }
            set { logonticketHash = value; }
        }

        [DataMember(IsRequired=false, EmitDefaultValue=false)]
        public byte[] LaunchRefHash
        {
            get { return launchRefHash; }
            set { launchRefHash = value; }
        }

        [DataMember(IsRequired=false, EmitDefaultValue=false)]
        public byte[] LMode
        {
            get { return lmode; }
            set { lmode = value; }
        }

        /// <summary>
        /// As a value type, the key is dropped by EmitDefaultValue false only when it equals
        /// Guid.Empty.
        /// </summary>
        [DataMember(IsRequired=false, EmitDefaultValue=false)]
        public Guid SessionKey
        {
            get { return sessionKey; }
            set { sessionKey = value; }
        }
    }

    /// <summary>
    /// Input to PrepareAppSession: the SkylightPrepareRequest members plus ResourceDetails. There
    /// is no shared base type, so a member added to one class has to be added to the other by hand
    /// to keep the two contracts aligned.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public class SkylightPrepareAppRequest : IExtensibleDataObject
    {
        private ExtensionDataObject extData;
        private int timeout;
        private string userName;
        private string domain;
        private string userSid;
        private byte[] encryptedPassword;
        private byte[] logonticketHash;
        private byte[] launchRefHash;
        private byte[] lmode;
        private Guid sessionKey;
        /// <summary>
        /// Root of the nested ResourceDetails, AppDetails and ConfiguredFtaList graph; when null,
        /// the whole element is left out.
        /// </summary>
        private SkylightResourceDetails resourceDetails;

        public ExtensionDataObject ExtensionData
        {
            get { return extData; }
            set { extData = value; }
        }

        [DataMember]
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string UserSid
        {
            get { return userSid; }
            set { userSid = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public byte[] EncryptedPassword
        {
            get { return encryptedPassword; }
            set { encryptedPassword = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public byte[] LogonTicketHash
        {
            get { return logonticketHash; }
            set { logonticketHash = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public byte[] LaunchRefHash
        {
            get { return launchRefHash; }
            set { launchRefHash = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public byte[] LMode
        {
            get { return lmode; }
            set { lmode = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public Guid SessionKey
        {
            get { return sessionKey; }
            set { sessionKey = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public SkylightResourceDetails ResourceDetails
        {
            get { return resourceDetails; }
            set { resourceDetails = value; }
        }
    }

    /// <summary>
    /// Returned by both prepare operations. Result is always written, and each port is omitted when
    /// 0. With IcaPort 0 and SslPort 443, only Result and SslPort appear on the wire, and IcaPort
    /// reads back as 0 whether it was sent as 0 or never set.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public class SkylightPrepareReply : IExtensibleDataObject
    {
        private ExtensionDataObject extData;
        /// <summary>
        /// Success is SkylightPrepareResult's 0 value, so a reply that never assigns Result reports
        /// Success.
        /// </summary>
        private SkylightPrepareResult result;
        private int icaport;
	    private int cgpport;
        private int sslport;
        private int websocketport;

        public ExtensionDataObject ExtensionData
        {
            get { return extData; }
            set { extData = value; }
        }

        [DataMember]
        public SkylightPrepareResult Result
        {
            get { return result; }
            set { result = value; }
        }

	    /// <summary>
	    /// Left out of the wire when 0; an absent element deserializes as 0.
	    /// </summary>
	    [DataMember(IsRequired=false, EmitDefaultValue=false)]
        public int IcaPort
        {
            get { return icaport; }
            set { icaport = value; }
        }
        [DataMember(IsRequired=false, EmitDefaultValue=false)]
        public int CgpPort
        {
            get { return cgpport; }
            set { cgpport = value; }
        }

        [DataMember(IsRequired=false, EmitDefaultValue=false)]
        public int SslPort
	    {
            get { return sslport; }
            set { sslport = value; }
	    }

        [DataMember(IsRequired=false, EmitDefaultValue=false)]
        public int WebSocketPort
	    {
            get { return websocketport; }
            set { websocketport = value; }
	    }
    }

    /// <summary>
    /// Input to LogOff. Members with no Order are serialized first, so MaximumWaitTime comes before
    /// SessionKey (Order = 4). A Guid.Empty key is omitted.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public class SkylightLogoffRequest : IExtensibleDataObject
    {
        private ExtensionDataObject extData;
        private Guid sessionKey;
        /// <summary>
        /// Always sent, even when 0; no unit is fixed by this type.
        /// </summary>
        private int maximumwaittime;

        public ExtensionDataObject ExtensionData
        {
            get { return extData; }
            set { extData = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 4)]
        public Guid SessionKey
        {
            get { return sessionKey; }
            set { sessionKey = value; }
        }

        [DataMember]
        public int MaximumWaitTime
        {
            get { return maximumwaittime; }
            set { maximumwaittime = value; }
        }
    }

    /// <summary>
    /// Same members and wire order as SkylightLogoffRequest, but as its own data contract type it
    /// forms a distinct element type, so the two requests are not interchangeable.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public class SkylightDisconnectRequest : IExtensibleDataObject
    {
        private ExtensionDataObject extData;
        private Guid sessionKey;
        private int maximumwaittime;

        public ExtensionDataObject ExtensionData
        {
            get { return extData; }
            set { extData = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 4)]
        public Guid SessionKey
        {
            get { return sessionKey; }
            set { sessionKey = value; }
        }

        [DataMember]
        public int MaximumWaitTime
        {
            get { return maximumwaittime; }
            set { maximumwaittime = value; }
        }
    }

    /// <summary>
    /// Qualified by its own literal namespace rather than the shared constant, so its members
    /// differ in namespace from the SkylightSendMessageRequest around them. Changing either
    /// namespace breaks peers built against the present one.
    /// </summary>
    [DataContract(Namespace = "http://schemas.obrotro.com/CBP")]
	public class Message : IExtensibleDataObject
	{
		public ExtensionDataObject ExtensionData { get; set; }

		[DataMember]
		public string Text { get; set; }

		[DataMember]
		public string Title { get; set; }

		[DataMember]
		public MessageStyle Style { get; set; }
	}

	/// <summary>
	/// Serialized by member name, not number. Because Message.Style starts at 0, which is not a
	/// member, a Message sent without Style set, or holding another undeclared number such as 80,
	/// fails to serialize.
	/// </summary>
	[DataContract(Namespace = "http://schemas.obrotro.com/CBP")]
	public enum MessageStyle
	{
		[EnumMember]
		Critical = 16,

		[EnumMember]
		Question = 32,

		[EnumMember]
		Exclamation = 48,

		[EnumMember]
		Information = 64,
    }

    /// <summary>
    /// Input to SendMessage. The unordered members are written alphabetically, MaximumWaitTime then
    /// Message, and SessionKey follows last because of Order = 4.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public class SkylightSendMessageRequest : IExtensibleDataObject
    {
        private ExtensionDataObject extData;
        private Guid sessionKey;
        /// <summary>
        /// A null Message goes out as a nil element, since EmitDefaultValue stays true.
        /// </summary>
        private Message message;
        private int maximumwaittime;

        public ExtensionDataObject ExtensionData
        {
            get { return extData; }
            set { extData = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 4)]
        public Guid SessionKey
        {
            get { return sessionKey; }
            set { sessionKey = value; }
        }

        [DataMember]
        public Message Message
        {
            get { return message; }
            set { message = value; }
        }

        [DataMember]
        public int MaximumWaitTime
        {
            get { return maximumwaittime; }
            set { maximumwaittime = value; }
        }
    }

    /// <summary>
    /// Per-session snapshot embedded in both notification entries. Every member is always written,
    /// nulls as nil and zeros as zero. Without IExtensibleDataObject, extra elements sent by a peer
    /// are lost on read.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public class SkylightAgentSessionData
    {
        [DataMember]
        public SkylightAgentProtocol Protocol { get; set; }

        [DataMember]
        public bool IsBrokered { get; set; }

        /// <summary>
        /// SkylightAgentAppEvent's 0 value is AppLaunch, so an AppState that is never assigned
        /// reads as AppLaunch, not Undefined.
        /// </summary>
        [DataMember]
        public SkylightAgentAppEvent AppState { get; set; }

        [DataMember]
        public string Applications { get; set; }

        [DataMember]
        public DateTime LogonTime { get; set; }

        [DataMember]
        public string UserSid { get; set; }

        [DataMember]
        public string ClientIP { get; set; }

        [DataMember]
        public SkylightIpAddressType ClientIpType { get; set; }

        [DataMember]
        public string ConnectedViaIP { get; set; }

        [DataMember]
        public SkylightIpAddressType ConnectedViaIPType { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string ClientVersion { get; set; }

        [DataMember]
        public Int32 ClientHardwareId { get; set; }

        [DataMember]
        public Int32 ClientProductId { get; set; }

        [DataMember]
        public string ClientBuildNumber { get; set; }

        [DataMember]
        public string ClientAddress { get; set; }

        [DataMember]
        public int DisplayHorizontalResolution { get; set; }

        [DataMember]
        public int DisplayVerticalResolution { get; set; }

        /// <summary>
        /// SkylightEncryptionLevel has only Undefined, so this member must stay 0 to serialize.
        /// </summary>
        [DataMember]
        public SkylightEncryptionLevel EncryptionLevel { get; set; }

         /// <summary>
         /// Reads as Undefined (0) unless assigned.
         /// </summary>
         [DataMember]
        public SkylightIcaSessionState SessionState { get; set; }

        [DataMember]
        public string DomainName { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public Guid SessionKey { get; set; }
        
        [DataMember]
        public bool PreLogoff { get; set; }

        [DataMember]
        public bool IsAnonymous { get; set; }

        /// <summary>
        /// Reads as Undefined (0) unless assigned.
        /// </summary>
        [DataMember]
        public SkylightAgentConnectionMode ConnectionMode { get; set; }

    }

    /// <summary>
    /// Session half of a notification. SessionEvent and ReasonCode come from separate enums whose
    /// numbers differ: Logoff is 3 as a session event but 1 as a reason code. Mapping one to the
    /// other by numeric cast does not line up, so convert by name.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public class SkylightNotifySessionEntry
    {
        [DataMember]
        public Guid SessionKey { get; set; }

        [DataMember]
        public SkylightAgentSessionEvent SessionEvent { get; set; }

        [DataMember]
        public bool LogonComplete { get; set; }

        [DataMember]
        public SkylightTerminateReasonCode ReasonCode { get; set; }

        [DataMember]
        public SkylightAgentSessionData ThisSessionsData { get; set; }

        /// <summary>
        /// Written as base64 text; null is sent as a nil element.
        /// </summary>
        [DataMember]
        public byte[] RdsCal { get; set; }

        [DataMember]
        public int RdsCalId { get; set; }
    }

    /// <summary>
    /// App half of a notification. AppEventDateTime is private yet marked DataMember, so the
    /// serializer writes and reads it while code outside this class cannot touch it.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public class SkylightNotifyAppEntry
    {
        /// <summary>
        /// The time when an application is launched / exits.
        /// </summary>

        [DataMember]
        private DateTime AppEventDateTime { get; set; }

        [DataMember]
        public Guid SessionKey { get; set; }

        [DataMember]
        public SkylightAgentAppEvent AppEvent { get; set; }

        [DataMember]
        public string BrowserName { get; set; }

        [DataMember]
        public SkylightAgentSessionData ThisSessionsData { get; set; }

        /// <summary>
        /// Keys are unique, so adding an existing key throws with Add and overwrites with the
        /// indexer. On the wire the dictionary becomes a list of key/value pairs.
        /// </summary>
        [DataMember]
        public IDictionary<string, int> SessionApplications { get; set; }
    }

    /// <summary>
    /// Returned by QuerySingleNotification. Both detail slots are always written, with an unused
    /// one sent as nil, next to NotificationType, which defaults to Undefined.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public class SkylightSingleNotificationEvent : IExtensibleDataObject
    {
        [DataMember]
        public DateTime EventDateTime { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public SkylightNotificationTypes NotificationType { get; set; }

        [DataMember]
        public SkylightNotifySessionEntry NotificationSessionDetails { get; set; }

        [DataMember]
        public SkylightNotifyAppEntry NotificationAppDetails { get; set; }
    }

    /// <summary>
    /// One row of QuerySessionAudit. Protocol, ConnectionState, AppState and ConnectionMode are
    /// strings and EncryptionLevel is an int, so serialization checks none of them against an enum.
    /// The type does not implement IExtensibleDataObject.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public class SkylightSessionAuditData
    {
        [DataMember]
        public Guid SessionKey { get; set; }

        [DataMember]
        public string Protocol { get; set; }

         [DataMember]
        public bool IsBrokered { get; set; }

        [DataMember]
        public string ConnectionState { get; set; }

        [DataMember]
        public bool PreLogoff { get; set; }

        [DataMember]
        public string AppState { get; set; }

        /// <summary>
        /// A dictionary containing the tuple 
        /// application command line and application ID.
        /// </summary>

        [DataMember]
        public IDictionary<string, int> Applications { get; set; }

        [DataMember]
        public String UserSid { get; set; }

        [DataMember]
        public String DisplayUserName { get; set; }

        [DataMember]
        public String DisplayDomain { get; set; }

        [DataMember]
        public DateTime LogonTime { get; set; }

        [DataMember]
        public System.Net.IPAddress ClientIp { get; set; }

        [DataMember]
        public System.Net.IPAddress ConnectedViaIp { get; set; }

        /// <summary>
        /// Client Name 
        /// </summary>

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public Int32 ClientHardwareId { get; set; }

        [DataMember]
        public Int32 ClientProductId { get; set; }

        /// <summary>
        /// ICA Client Version 
        /// </summary>

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public String ClientVersion { get; set; }

        /// <summary>
        /// Client Build Number
        /// </summary>

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public String ClientBuildNumber { get; set; }

        /// <summary>
        /// Gets the encryption received from the agent.
        /// </summary>

        [DataMember]
        public int EncryptionLevel { get; set; }

        /// <summary>
        /// Gets the applicable Horizontal Resolution received from the agent.
        /// </summary>

        [DataMember]
        public int DisplayHorizontalResolution { get; set; }

        /// <summary>
        /// Gets the applicable Vertical Resolution received from the agent.
        /// </summary>

        [DataMember]
        public int DisplayVerticalResolution { get; set; }

        /// <summary>
        /// Indicates  whether the session is anonymous.
        /// </summary>

        [DataMember]
        public bool IsAnonymous { get; set; }

        /// <summary>
        /// Connection Mode
        /// </summary>

        [DataMember]
        public String ConnectionMode { get; set; }
    }

    /// <summary>
    /// Invalid is 0, so a field of this type that is never assigned reads as Invalid.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum AppDesktopResourceType
    {
        [EnumMember]
        Invalid = 0,
        [EnumMember]
        App = 1,
        [EnumMember]
        Desktop = 2
    }
}
