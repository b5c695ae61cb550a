// The broker side of ISkylightLaunch: prepares a desktop and an app session for one user on the agent
// at the given address, lists the sessions, messages one, disconnects one and logs the other off,
// then prints every notification the agent queued.
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Obrotro.Cds.Protocol.Skylight.Example
{
    public static class SkylightBroker
    {
        /// <summary>
        /// Runs the calls in a fixed order: both sessions are prepared before the audit so it can
        /// list them, and the message goes to the desktop session before that session is logged
        /// off. Notifications are read last, so they cover every step above.
        /// </summary>
        public static void Main(string[] args)
        {
            // Both arguments are optional. With none, it connects to the local address that the
            // agent's Main also uses by default, and prepares sessions for the user running this
            // process.
            string address = args.Length > 0 ? args[0] : "net.tcp://localhost:8765/SkylightLaunch";
            string userName = args.Length > 1 ? args[1] : Environment.UserName;
            // The default NetTcpBinding here has to match the binding of the service endpoint; one
            // channel is created and reused for every call below.
            var factory = new ChannelFactory<ISkylightLaunch>(new NetTcpBinding(), address);
            ISkylightLaunch agent = factory.CreateChannel();

            // Session keys are made on the broker side, and every later call (message, disconnect,
            // logoff) names its session only by this key.
            Guid desktopKey = Guid.NewGuid();
            SkylightPrepareReply reply = agent.PrepareSession(new SkylightPrepareRequest
            {
                Timeout = 30000, UserName = userName, Domain = Environment.UserDomainName, SessionKey = desktopKey
            });
            Console.WriteLine("PrepareSession {0}: {1}, ICA port {2}, CGP port {3}", desktopKey, reply.Result, reply.IcaPort, reply.CgpPort);

            Guid appKey = Guid.NewGuid();
            // reply is reused for the app session. Only the current user is put in AllowedUsers,
            // and ResourceType carries the enum member's name as a string.
            reply = agent.PrepareAppSession(new SkylightPrepareAppRequest
            {
                Timeout = 30000, UserName = userName, Domain = Environment.UserDomainName, SessionKey = appKey,
                ResourceDetails = new SkylightResourceDetails
                {
                    BrowserName = "Notepad",
                    ResourceType = AppDesktopResourceType.App.ToString(),
                    AppDetails = new SkylightAppDetails
                    {
                        DisplayName = "Notepad", CommandLineExecutable = "notepad.exe", AllowedUsers = new List<string> { userName }
                    }
                }
            });
            Console.WriteLine("PrepareAppSession {0}: {1}, ICA port {2}, CGP port {3}", appKey, reply.Result, reply.IcaPort, reply.CgpPort);

            foreach (SkylightSessionAuditData session in agent.QuerySessionAudit())
            {
                Console.WriteLine("Audit {0}: {1}\\{2}, {3}, {4}, {5}, applications: {6}", session.SessionKey, session.DisplayDomain,
                    session.DisplayUserName, session.ConnectionState, session.Protocol, session.ConnectionMode, string.Join(", ", session.Applications.Keys));
            }

            Console.WriteLine("SendMessage {0}: {1}", desktopKey, agent.SendMessage(new SkylightSendMessageRequest
            {
                SessionKey = desktopKey,
                Message = new Message { Style = MessageStyle.Information, Title = "Broker", Text = "Hello, " + userName }
            }));
            Console.WriteLine("Disconnect {0}: {1}", appKey, agent.Disconnect(new SkylightDisconnectRequest { SessionKey = appKey }));
            Console.WriteLine("LogOff {0}: {1}", desktopKey, agent.LogOff(new SkylightLogoffRequest { SessionKey = desktopKey }));

            SkylightSingleNotificationEvent notification;
            // Each call takes at most one queued notification. The loop stops at the first call
            // that gives null, which happens when nothing comes within the 1000 passed as the
            // timeout.
            while ((notification = agent.QuerySingleNotification(1000)) != null)
            {
                // Any type other than Session is read as an app notification, so only
                // NotificationAppDetails is used in the else branch.
                if (notification.NotificationType == SkylightNotificationTypes.Session)
                {
                    SkylightNotifySessionEntry entry = notification.NotificationSessionDetails;
                    Console.WriteLine("Notification {0} {1}: user {2}, state {3}, reason {4}", entry.SessionEvent, entry.SessionKey,
                        entry.ThisSessionsData.UserName, entry.ThisSessionsData.SessionState, entry.ReasonCode);
                }
                else
                {
                    SkylightNotifyAppEntry entry = notification.NotificationAppDetails;
                    Console.WriteLine("Notification {0} {1}: user {2}, {3}, applications: {4}", entry.AppEvent, entry.SessionKey,
                        entry.ThisSessionsData.UserName, entry.BrowserName, string.Join(", ", entry.SessionApplications.Keys));
                }
            }
            ((IClientChannel)agent).Close();
            factory.Close();
        }
    }
}
