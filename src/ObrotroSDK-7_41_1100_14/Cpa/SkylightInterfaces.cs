/*
 * Declares the WCF launch service contract, the shared XML namespace constant, and the enums used
 * by the data contracts. Each operation takes a single request object (or a timeout for polling)
 * and returns a reply, a result enum, an event or a list. Operations that act on an existing
 * session identify it through the request's SessionKey. Every operation may fail with a typed
 * SkylightFault, and every enum travels by member name.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Net.Security;

namespace Obrotro.Cds.Protocol.Skylight
{
    internal static class Constants
    {
        /// <summary>
        /// A const, so its value is compiled into every DataContract, ServiceContract and
        /// FaultContract attribute that names it. Changing it changes the wire namespace and breaks
        /// peers built with the old value.
        /// </summary>
        internal const string SkylightLaunchNamespace = "http://Obrotro.Cds.SkylightLaunch";
    }

    /// <summary>
    /// Its single member takes the implicit value 0, so an unset SkylightFault.Reason is
    /// InvalidArgument.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)] 
    public enum ErrorType
    {
        [EnumMember]
        InvalidArgument
    }

    /// <summary>
    /// EncryptAndSign makes WCF refuse to open the service or channel on a binding that cannot sign
    /// and encrypt messages. SessionMode.Allowed accepts both sessionful and sessionless bindings.
    /// </summary>
    [ServiceContract(
        Namespace = Constants.SkylightLaunchNamespace,
        ProtectionLevel = ProtectionLevel.EncryptAndSign,
        SessionMode = SessionMode.Allowed)]
    public interface ISkylightLaunch
    {
        [OperationContract]
        [FaultContract(typeof(SkylightFault), Namespace = Constants.SkylightLaunchNamespace)]
        SkylightPrepareReply PrepareSession(SkylightPrepareRequest request);

        [OperationContract]
        [FaultContract(typeof(SkylightFault), Namespace = Constants.SkylightLaunchNamespace)]
        SkylightPrepareReply PrepareAppSession(SkylightPrepareAppRequest request);

        /// <summary>
        /// The result enum's 0 member is Success. Failures the service reports as faults reach a
        /// WCF client as FaultException&lt;SkylightFault&gt; instead of a return value.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SkylightFault), Namespace = Constants.SkylightLaunchNamespace)]
        SkylightLogoffResult LogOff(SkylightLogoffRequest request);

        [OperationContract]
        [FaultContract(typeof(SkylightFault), Namespace = Constants.SkylightLaunchNamespace)]
        SkylightDisconnectResult Disconnect(SkylightDisconnectRequest request);

        /// <summary>
        /// Blocking call to get new notification events.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SkylightFault), Namespace = Constants.SkylightLaunchNamespace)]
        SkylightSingleNotificationEvent QuerySingleNotification(int queryTimeoutInMilliSeconds);

        /// <summary>
        /// Get the list of all current Skylight sessions
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SkylightFault), Namespace = Constants.SkylightLaunchNamespace)]
        System.Collections.Generic.IList<SkylightSessionAuditData> QuerySessionAudit();

        [OperationContract]
        [FaultContract(typeof(SkylightFault), Namespace = Constants.SkylightLaunchNamespace)]
        SkylightSendMessageResult SendMessage(SkylightSendMessageRequest request);
    }

    /// <summary>
    /// Undefined is 2, not 0, so a default-initialised field of this type reads as AppLaunch.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum SkylightAgentAppEvent
    {
        [EnumMember]
        AppLaunch = 0,
        [EnumMember]
        AppKilled = 1,
        [EnumMember]
        Undefined = 2
    }

    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum SkylightAgentConnectionMode
    {
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        Brokered = 1,
        [EnumMember]
        Unbrokered = 2,
        [EnumMember]
        ThirdPartyBroker = 3,
        [EnumMember]
        ThirdPartyBrokerWithLicensing = 4,
        [EnumMember]
        LeasedConnection = 5,
        [EnumMember]
        VdaHighAvailabilityMode = 6
    }

    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum SkylightAgentListenerState
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Disabled = 1,
        [EnumMember]
        Listening = 2,
        [EnumMember]
        AutoClientReconnect = 3
    }

    /// <summary>
    /// Numbers jump from 2 to 10, but only names travel, so the gap has no wire effect; casting 3
    /// through 9 into this enum makes serialization fail.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum SkylightAgentProtocol
    {
        [EnumMember]
        ProtocolTypeConsole = 0,
        [EnumMember]
        ProtocolTypeIca = 1,
        [EnumMember]
        ProtocolTypeRdp = 2,
        [EnumMember]
        ProtocolTypeUndefined = 10
    }

    /// <summary>
    /// Success is 0, so any reply whose Result was never assigned reports Success.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum SkylightPrepareResult
    {
        [EnumMember]
        Success = 0,
        [EnumMember]
        Failure = 1
    }

    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum SkylightLogoffResult
    {
        [EnumMember]
        Success = 0,
        [EnumMember]
        SessionNotFound = 1
    }

    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum SkylightDisconnectResult
    {
        [EnumMember]
        Success = 0,
        [EnumMember]
        SessionNotFound = 1
    }

    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum SkylightSendMessageResult
    {
        [EnumMember]
        Success = 0,
        [EnumMember]
        SessionNotFound = 1
    }

    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum SkylightIpAddressType
    {
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        IPv4 = 1,
        [EnumMember]
        IPv6 = 2
    }

    /// <summary>
    /// Undefined is the only member, so any nonzero value cast into this enum cannot be serialized.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum SkylightEncryptionLevel
    {
        [EnumMember]
        Undefined = 0
    }

    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum SkylightIcaSessionState
    {
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        Active = 1,
        [EnumMember]
        Disconnected = 2
    }

    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum SkylightAgentSessionEvent
    {
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        Logon = 1,
        [EnumMember]
        Disconnect = 2,
        [EnumMember]
        Logoff = 3
    }

    /// <summary>
    /// Logoff is 1 here but 3 in SkylightAgentSessionEvent; only Disconnect shares the value 2, so
    /// convert between the two enums by name.
    /// </summary>
    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum SkylightTerminateReasonCode
    {
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        Logoff = 1,
        [EnumMember]
        Disconnect = 2
    }

    [DataContract(Namespace = Constants.SkylightLaunchNamespace)]
    public enum SkylightNotificationTypes
    {
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        Session = 1,
        [EnumMember]
        App = 2
    }
}
