/*
 * Runs the ISkylightLaunch service end to end over net.tcp inside the test process. The agent
 * class, reached through the extern alias agent, is hosted at a local address and called through a
 * ChannelFactory channel, and console output is captured so that what the agent prints can be
 * checked too. xUnit builds a new class instance for each test and disposes it afterwards, so each
 * test gets a newly constructed agent with no sessions and an empty notification queue. The tests
 * cover preparing sessions, app access by user, logoff, disconnect, notification order, the audit,
 * messages and the fault for bad input.
 */
extern alias agent;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Obrotro.Cds.Protocol.Skylight;
using Xunit;
using AgentHost = agent::Obrotro.Cds.Protocol.Skylight.Stubs.SkylightAgent;

namespace Obrotro.Cds.Protocol.Skylight.Tests
{
    // Each test hosts the stand-in agent (Agent-side library) and calls it through the Server-side library.
    public class SkylightLaunchTests : IDisposable
    {
        /// <summary>
        /// Every test opens a host on this one address. That works because xUnit runs the tests of
        /// one class one after another and Dispose closes each host first. The port differs from
        /// the default 8765 used by the broker and agent Main.
        /// </summary>
        private const string Address = "net.tcp://localhost:8766/SkylightLaunch";

        /// <summary>
        /// Field initializers run before the constructor, so the host is already listening when the
        /// channel is created there.
        /// </summary>
        private readonly ServiceHost host = AgentHost.Open(Address);
        private readonly ChannelFactory<ISkylightLaunch> factory = new ChannelFactory<ISkylightLaunch>(new NetTcpBinding(), Address);
        private readonly ISkylightLaunch agent;
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter agentConsole = new StringWriter();

        public SkylightLaunchTests()
        {
            agent = factory.CreateChannel();
            // Console.SetOut is process-wide, so the lines the agent writes while serving calls
            // land in agentConsole. The writer is synchronized because the service runs with
            // ConcurrencyMode.Multiple and may write from several threads.
            Console.SetOut(TextWriter.Synchronized(agentConsole));
        }

        public void Dispose()
        {
            // Puts back the console saved at construction. Abort then drops the client channels
            // without a closing exchange, and the host is closed last.
            Console.SetOut(console);
            factory.Abort();
            host.Close();
        }

        /// <summary>
        /// Desktop session with a fixed domain and SID, which the audit test expects back as
        /// DisplayDomain and UserSid.
        /// </summary>
        private SkylightPrepareReply Prepare(Guid sessionKey, string userName)
        {
            return agent.PrepareSession(new SkylightPrepareRequest { Timeout = 1000, UserName = userName, Domain = "CORP", UserSid = "S-1-5-21-7", SessionKey = sessionKey });
        }

        /// <summary>
        /// App session whose AllowedUsers holds a single name, so the same call for any other user
        /// gets Failure. ConfiguredFtaList supplies the .txt shown in the launch line.
        /// </summary>
        private SkylightPrepareReply PrepareApp(Guid sessionKey, string userName)
        {
            return agent.PrepareAppSession(new SkylightPrepareAppRequest
            {
                Timeout = 1000, UserName = userName, Domain = "CORP", SessionKey = sessionKey,
                ResourceDetails = new SkylightResourceDetails
                {
                    BrowserName = "Editor",
                    AppDetails = new SkylightAppDetails
                    {
                        CommandLineExecutable = "editor.exe",
                        ConfiguredFtaList = new List<SkylightConfiguredFta> { new SkylightConfiguredFta { Extension = ".txt" } },
                        AllowedUsers = new List<string> { "alice" }
                    }
                }
            });
        }

        [Fact]
        public void PrepareSessionAnswersWithTheListenerPortsOnceAKey()
        {
            Guid key = Guid.NewGuid();

            SkylightPrepareReply reply = Prepare(key, "alice");

            Assert.Equal(SkylightPrepareResult.Success, reply.Result);
            Assert.NotEqual(0, reply.IcaPort);
            Assert.NotEqual(0, reply.CgpPort);
            // Reusing a key gives a Failure reply, not a fault.
            Assert.Equal(SkylightPrepareResult.Failure, Prepare(key, "alice").Result);
        }

        [Fact]
        public void PrepareAppSessionLaunchesTheAppForAnAllowedUserOnly()
        {
            Guid key = Guid.NewGuid();

            Assert.Equal(SkylightPrepareResult.Success, PrepareApp(key, "alice").Result);
            // The fresh key makes the user check, not the duplicate-key check, the cause of this
            // Failure.
            Assert.Equal(SkylightPrepareResult.Failure, PrepareApp(Guid.NewGuid(), "bob").Result);

            Assert.Contains("Launching editor.exe in session " + key + " of alice, file types: .txt", agentConsole.ToString());
        }

        [Fact]
        public void LogOffEndsTheSession()
        {
            Guid key = Guid.NewGuid();
            Prepare(key, "alice");

            Assert.Equal(SkylightLogoffResult.Success, agent.LogOff(new SkylightLogoffRequest { SessionKey = key }));
            // The agent starts empty in each test, so an empty audit means the one session was
            // removed.
            Assert.Empty(agent.QuerySessionAudit());
            Assert.Equal(SkylightLogoffResult.SessionNotFound, agent.LogOff(new SkylightLogoffRequest { SessionKey = key }));
        }

        [Fact]
        public void DisconnectKeepsTheSessionDisconnected()
        {
            Guid key = Guid.NewGuid();
            Prepare(key, "alice");

            Assert.Equal(SkylightDisconnectResult.Success, agent.Disconnect(new SkylightDisconnectRequest { SessionKey = key }));
            Assert.Equal("Disconnected", agent.QuerySessionAudit().Single().ConnectionState);
            Assert.Equal(SkylightDisconnectResult.SessionNotFound, agent.Disconnect(new SkylightDisconnectRequest { SessionKey = Guid.NewGuid() }));
        }

        [Fact]
        public void QuerySingleNotificationGivesTheSessionThenTheAppEvent()
        {
            Guid key = Guid.NewGuid();
            PrepareApp(key, "alice");

            // Preparing queues the Logon event before the AppLaunch event under one lock, so they
            // arrive in this order.
            SkylightSingleNotificationEvent logon = agent.QuerySingleNotification(1000);
            SkylightSingleNotificationEvent launch = agent.QuerySingleNotification(1000);

            Assert.Equal(SkylightNotificationTypes.Session, logon.NotificationType);
            Assert.Equal(key, logon.NotificationSessionDetails.SessionKey);
            Assert.Equal(SkylightAgentSessionEvent.Logon, logon.NotificationSessionDetails.SessionEvent);
            Assert.True(logon.NotificationSessionDetails.LogonComplete);
            Assert.Equal("alice", logon.NotificationSessionDetails.ThisSessionsData.UserName);
            Assert.Equal(SkylightIcaSessionState.Active, logon.NotificationSessionDetails.ThisSessionsData.SessionState);
            Assert.Equal(SkylightNotificationTypes.App, launch.NotificationType);
            Assert.Equal(key, launch.NotificationAppDetails.SessionKey);
            Assert.Equal(SkylightAgentAppEvent.AppLaunch, launch.NotificationAppDetails.AppEvent);
            Assert.Equal("Editor", launch.NotificationAppDetails.BrowserName);
            Assert.Equal(SkylightAgentProtocol.ProtocolTypeIca, launch.NotificationAppDetails.ThisSessionsData.Protocol);
            Assert.Equal(new[] { "editor.exe" }, launch.NotificationAppDetails.SessionApplications.Keys);
            // After those two the queue is empty, so a short wait gives null.
            Assert.Null(agent.QuerySingleNotification(100));
        }

        [Fact]
        public void QuerySessionAuditListsEverySession()
        {
            Guid desktop = Guid.NewGuid(), app = Guid.NewGuid();
            Prepare(desktop, "bob");
            PrepareApp(app, "alice");

            IList<SkylightSessionAuditData> audit = agent.QuerySessionAudit();

            SkylightSessionAuditData bob = audit.Single(session => session.SessionKey == desktop);
            Assert.Equal("bob", bob.DisplayUserName);
            Assert.Equal("CORP", bob.DisplayDomain);
            Assert.Equal("S-1-5-21-7", bob.UserSid);
            Assert.Equal("Active", bob.ConnectionState);
            Assert.Equal("ProtocolTypeIca", bob.Protocol);
            Assert.Equal("Brokered", bob.ConnectionMode);
            Assert.True(bob.IsBrokered);
            Assert.Empty(bob.Applications);
            Assert.Equal(new[] { "editor.exe" }, audit.Single(session => session.SessionKey == app).Applications.Keys);
        }

        [Fact]
        public void SendMessageShowsTheMessageInTheSession()
        {
            Guid key = Guid.NewGuid();
            Prepare(key, "alice");
            var message = new Message { Style = MessageStyle.Exclamation, Title = "Maintenance", Text = "Save your work" };

            Assert.Equal(SkylightSendMessageResult.Success, agent.SendMessage(new SkylightSendMessageRequest { SessionKey = key, Message = message }));
            Assert.Equal(SkylightSendMessageResult.SessionNotFound, agent.SendMessage(new SkylightSendMessageRequest { SessionKey = Guid.NewGuid(), Message = message }));

            Assert.Contains("[Exclamation] Maintenance: Save your work", agentConsole.ToString());
        }

        [Fact]
        public void AMistakeInTheRequestComesBackAsAnInvalidArgumentFault()
        {
            // A Timeout of 0 is rejected before the key or user is looked at. WCF carries the
            // SkylightFault detail back, so Reason and Message can be checked on the client side.
            var fault = Assert.Throws<FaultException<SkylightFault>>(() =>
                agent.PrepareSession(new SkylightPrepareRequest { Timeout = 0, SessionKey = Guid.NewGuid() }));

            Assert.Equal(ErrorType.InvalidArgument, fault.Detail.Reason);
            Assert.Equal("Timeout must be greater than 0", fault.Detail.Message);
        }
    }
}
