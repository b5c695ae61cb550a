// Stand-in for the Obrotro agent host, the program that serves ISkylightLaunch on a real desktop
// machine and can't be had here. It keeps the sessions that brokers prepare in memory, queues their
// notifications, and writes the apps it launches and the messages sent to a session on its console.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;

namespace Obrotro.Cds.Protocol.Skylight.Stubs
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SkylightAgent : ISkylightLaunch
    {
        private const string DefaultAddress = "net.tcp://localhost:8765/SkylightLaunch";

        // The stand-in's listener settings.
        private const int IcaPort = 1494;
        private const int CgpPort = 2598;

        private class Session
        {
            public string UserName;
            public string Domain;
            public string UserSid;
            public DateTime LogonTime;
            public SkylightIcaSessionState State;
            public Dictionary<string, int> Applications = new Dictionary<string, int>();
        }

        private readonly Dictionary<Guid, Session> sessions = new Dictionary<Guid, Session>();
        private readonly BlockingCollection<SkylightSingleNotificationEvent> notifications = new BlockingCollection<SkylightSingleNotificationEvent>();
        private int lastAppId;

        public static ServiceHost Open(string address)
        {
            var host = new ServiceHost(new SkylightAgent());
            host.AddServiceEndpoint(typeof(ISkylightLaunch), new NetTcpBinding(), address);
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : DefaultAddress;
            using (Open(address))
            {
                Console.WriteLine("Skylight agent stand-in serving ISkylightLaunch at " + address);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public SkylightPrepareReply PrepareSession(SkylightPrepareRequest request)
        {
            return Prepare(request.Timeout, request.UserName, request.Domain, request.UserSid, request.SessionKey, null);
        }

        public SkylightPrepareReply PrepareAppSession(SkylightPrepareAppRequest request)
        {
            if (request.ResourceDetails == null || request.ResourceDetails.AppDetails == null)
            {
                throw InvalidArgument("ResourceDetails.AppDetails is required for an app session");
            }
            return Prepare(request.Timeout, request.UserName, request.Domain, request.UserSid, request.SessionKey, request.ResourceDetails);
        }

        private SkylightPrepareReply Prepare(int timeout, string userName, string domain, string userSid, Guid sessionKey, SkylightResourceDetails app)
        {
            if (timeout <= 0)
            {
                throw InvalidArgument("Timeout must be greater than 0");
            }
            if (sessionKey == Guid.Empty)
            {
                throw InvalidArgument("SessionKey is required");
            }
            var failure = new SkylightPrepareReply { Result = SkylightPrepareResult.Failure };
            if (app != null && app.AppDetails.AllowedUsers != null && !app.AppDetails.AllowedUsers.Contains(userName))
            {
                return failure;
            }
            lock (sessions)
            {
                if (sessions.ContainsKey(sessionKey))
                {
                    return failure;
                }
                var session = new Session { UserName = userName, Domain = domain, UserSid = userSid, LogonTime = DateTime.UtcNow, State = SkylightIcaSessionState.Active };
                sessions.Add(sessionKey, session);
                Notify(sessionKey, session, SkylightAgentSessionEvent.Logon, SkylightTerminateReasonCode.Undefined);
                if (app != null)
                {
                    session.Applications.Add(app.AppDetails.CommandLineExecutable, ++lastAppId);
                    Console.WriteLine("Launching {0} in session {1} of {2}, file types: {3}", app.AppDetails.CommandLineExecutable, sessionKey, userName,
                        string.Join(" ", (app.AppDetails.ConfiguredFtaList ?? new SkylightConfiguredFta[0]).Select(fta => fta.Extension)));
                    notifications.Add(new SkylightSingleNotificationEvent
                    {
                        EventDateTime = DateTime.UtcNow,
                        NotificationType = SkylightNotificationTypes.App,
                        NotificationAppDetails = new SkylightNotifyAppEntry
                        {
                            SessionKey = sessionKey,
                            AppEvent = SkylightAgentAppEvent.AppLaunch,
                            BrowserName = app.BrowserName,
                            ThisSessionsData = Data(sessionKey, session),
                            SessionApplications = new Dictionary<string, int>(session.Applications)
                        }
                    });
                }
            }
            return new SkylightPrepareReply { Result = SkylightPrepareResult.Success, IcaPort = IcaPort, CgpPort = CgpPort };
        }

        public SkylightLogoffResult LogOff(SkylightLogoffRequest request)
        {
            lock (sessions)
            {
                Session session;
                if (!sessions.TryGetValue(request.SessionKey, out session))
                {
                    return SkylightLogoffResult.SessionNotFound;
                }
                sessions.Remove(request.SessionKey);
                Notify(request.SessionKey, session, SkylightAgentSessionEvent.Logoff, SkylightTerminateReasonCode.Logoff);
            }
            return SkylightLogoffResult.Success;
        }

        public SkylightDisconnectResult Disconnect(SkylightDisconnectRequest request)
        {
            lock (sessions)
            {
                Session session;
                if (!sessions.TryGetValue(request.SessionKey, out session))
                {
                    return SkylightDisconnectResult.SessionNotFound;
                }
                session.State = SkylightIcaSessionState.Disconnected;
                Notify(request.SessionKey, session, SkylightAgentSessionEvent.Disconnect, SkylightTerminateReasonCode.Disconnect);
            }
            return SkylightDisconnectResult.Success;
        }

        public SkylightSingleNotificationEvent QuerySingleNotification(int queryTimeoutInMilliSeconds)
        {
            SkylightSingleNotificationEvent notification;
            return notifications.TryTake(out notification, queryTimeoutInMilliSeconds) ? notification : null;
        }

        public IList<SkylightSessionAuditData> QuerySessionAudit()
        {
            lock (sessions)
            {
                return sessions.Select(pair =>
                {
                    SkylightAgentSessionData data = Data(pair.Key, pair.Value);
                    return new SkylightSessionAuditData
                    {
                        SessionKey = pair.Key,
                        DisplayUserName = data.UserName,
                        DisplayDomain = data.DomainName,
                        UserSid = data.UserSid,
                        LogonTime = data.LogonTime,
                        ConnectionState = data.SessionState.ToString(),
                        Protocol = data.Protocol.ToString(),
                        ConnectionMode = data.ConnectionMode.ToString(),
                        IsBrokered = data.IsBrokered,
                        Applications = new Dictionary<string, int>(pair.Value.Applications)
                    };
                }).ToList();
            }
        }

        public SkylightSendMessageResult SendMessage(SkylightSendMessageRequest request)
        {
            if (request.Message == null)
            {
                throw InvalidArgument("Message is required");
            }
            lock (sessions)
            {
                Session session;
                if (!sessions.TryGetValue(request.SessionKey, out session))
                {
                    return SkylightSendMessageResult.SessionNotFound;
                }
                Console.WriteLine("Message to session {0} of {1}: [{2}] {3}: {4}",
                    request.SessionKey, session.UserName, request.Message.Style, request.Message.Title, request.Message.Text);
            }
            return SkylightSendMessageResult.Success;
        }

        private static FaultException<SkylightFault> InvalidArgument(string message)
        {
            return new FaultException<SkylightFault>(new SkylightFault { Reason = ErrorType.InvalidArgument, Message = message }, message);
        }

        private static SkylightAgentSessionData Data(Guid sessionKey, Session session)
        {
            return new SkylightAgentSessionData
            {
                SessionKey = sessionKey,
                UserName = session.UserName,
                DomainName = session.Domain,
                UserSid = session.UserSid,
                LogonTime = session.LogonTime,
                SessionState = session.State,
                Protocol = SkylightAgentProtocol.ProtocolTypeIca,
                ConnectionMode = SkylightAgentConnectionMode.Brokered,
                IsBrokered = true
            };
        }

        private void Notify(Guid sessionKey, Session session, SkylightAgentSessionEvent sessionEvent, SkylightTerminateReasonCode reasonCode)
        {
            notifications.Add(new SkylightSingleNotificationEvent
            {
                EventDateTime = DateTime.UtcNow,
                NotificationType = SkylightNotificationTypes.Session,
                NotificationSessionDetails = new SkylightNotifySessionEntry
                {
                    SessionKey = sessionKey,
                    SessionEvent = sessionEvent,
                    LogonComplete = sessionEvent == SkylightAgentSessionEvent.Logon,
                    ReasonCode = reasonCode,
                    ThisSessionsData = Data(sessionKey, session)
                }
            });
        }
    }
}
