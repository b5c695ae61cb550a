/*
 * Checks that DataContractSerializer carries two protocol types, a session notification and a
 * session audit record, to XML and back unchanged. Each test builds a value and passes it through
 * RoundTrip. It then asserts that the XML text carries the contract namespace and compares the
 * read-back object field by field with what was sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using Obrotro.Cds.Protocol.Skylight;
using Xunit;

namespace Obrotro.Cds.Protocol.Skylight.Tests
{
    public class DataContractTests
    {
        /// <summary>
        /// Serializes into a memory stream and keeps the bytes as UTF-8 text for the namespace
        /// check, then rewinds and deserializes from the same stream. Without setting Position back
        /// to 0, ReadObject would start at the end of the written data.
        /// </summary>
        private static T RoundTrip<T>(T value, out string xml)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                xml = System.Text.Encoding.UTF8.GetString(stream.ToArray());
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void NotificationWithDefaultSessionDataComesBackWhole()
        {
            var key = Guid.NewGuid();
            var sent = new SkylightSingleNotificationEvent
            {
                EventDateTime = new DateTime(2026, 12, 11, 8, 30, 0, DateTimeKind.Utc),
                NotificationType = SkylightNotificationTypes.Session,
                NotificationSessionDetails = new SkylightNotifySessionEntry
                {
                    SessionKey = key,
                    SessionEvent = SkylightAgentSessionEvent.Logon,
                    LogonComplete = true,
                    ThisSessionsData = new SkylightAgentSessionData()
                }
            };

            string xml;
            var back = RoundTrip(sent, out xml);

            Assert.Contains("xmlns=\"http://Obrotro.Cds.SkylightLaunch\"", xml);
            Assert.Equal(sent.EventDateTime, back.EventDateTime);
            Assert.Equal(SkylightNotificationTypes.Session, back.NotificationType);
            // Only the session branch was filled, so the app branch must still be null after the
            // trip.
            Assert.Null(back.NotificationAppDetails);
            var entry = back.NotificationSessionDetails;
            Assert.Equal(key, entry.SessionKey);
            Assert.Equal(SkylightAgentSessionEvent.Logon, entry.SessionEvent);
            Assert.True(entry.LogonComplete);
            Assert.Equal(SkylightTerminateReasonCode.Undefined, entry.ReasonCode);
            var data = entry.ThisSessionsData;
            // Protocol is expected back as ProtocolTypeConsole while the other enums come back
            // Undefined, so a default-built data object must keep exactly these values through
            // serialization.
            Assert.Equal(SkylightAgentProtocol.ProtocolTypeConsole, data.Protocol);
            Assert.Equal(SkylightIpAddressType.Undefined, data.ClientIpType);
            Assert.Equal(SkylightEncryptionLevel.Undefined, data.EncryptionLevel);
            Assert.Equal(SkylightIcaSessionState.Undefined, data.SessionState);
            Assert.Equal(SkylightAgentConnectionMode.Undefined, data.ConnectionMode);
            Assert.Equal(Guid.Empty, data.SessionKey);
        }

        [Fact]
        public void AuditWithAddressesAndApplicationsComesBackWhole()
        {
            var sent = new SkylightSessionAuditData
            {
                SessionKey = Guid.NewGuid(),
                DisplayUserName = "alice",
                ClientIp = IPAddress.Parse("192.0.2.10"),
                ConnectedViaIp = IPAddress.Parse("2001:db8::7"),
                Applications = new Dictionary<string, int> { { "notepad.exe", 1 }, { "calc.exe", 2 } }
            };

            string xml;
            var back = RoundTrip(sent, out xml);

            Assert.Contains("xmlns=\"http://Obrotro.Cds.SkylightLaunch\"", xml);
            Assert.Equal(sent.SessionKey, back.SessionKey);
            Assert.Equal("alice", back.DisplayUserName);
            Assert.Equal(sent.ClientIp, back.ClientIp);
            Assert.Equal(sent.ConnectedViaIp, back.ConnectedViaIp);
            // Assert.Equal on two dictionaries compares their entries, so both executables and
            // their numbers must come back.
            Assert.Equal(sent.Applications, back.Applications);
        }
    }
}
