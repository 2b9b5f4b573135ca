/*
 * Checks both kinds of session: a phone session that heartbeats keep alive until it expires, and a
 * client token whose channels are closed when the token ends.
 */
using System;
using System.ServiceModel;
using ExplorerService.Common.ServiceContracts;
using ExplorerService.Communication;
using Xunit;

namespace ExplorerService.Tests
{
    public class SessionTests
    {
        [Fact]
        public void PhoneSessionLivesOnHeartbeatsAndEndsWhenTheyStop()
        {
            var phone = Client.Open<IApplicationSessionService>();
            Guid applicationSessionId = Client.StartPhoneSession();
            var session = ApplicationSessionService.Sessions[applicationSessionId];
            Assert.True(session.SessionStarted);
            Assert.NotNull(session.SessionStartTime);

            DateTime expireTime = session.SessionExpireTime;
            Assert.True(phone.Hearbeat(applicationSessionId));
            // Each heartbeat sets the expire time to now plus 30 seconds, so it moves later.
            Assert.True(session.SessionExpireTime > expireTime);

            // No heartbeat came within the session's lifetime.
            session.SessionExpireTime = DateTime.Now.AddSeconds(-1);
            // Hearbeat looks the session up through FindSession, which removes expired sessions
            // first, so it finds nothing and returns false.
            Assert.False(phone.Hearbeat(applicationSessionId));
            Assert.False(ApplicationSessionService.Sessions.ContainsKey(applicationSessionId));
        }

        [Fact]
        public void ClientTokenPingsUntilEndSessionClosesTheChannelsOpenedUnderIt()
        {
            var clientSession = Client.Open<IClientSessionService>();
            Guid token = clientSession.GetSessionToken();
            Assert.True(clientSession.Ping());

            var monitor = Client.Open<IApplicationMonitorService>(new ClientCallbacks());
            monitor.StartMonitor(token);
            Assert.True(monitor.Ping());

            OperationContext[] contexts = ClientSessionService.Sessions[token].SessionOperationContexts.ToArray();
            // One context was recorded by GetSessionToken and one by StartMonitor.
            Assert.Equal(2, contexts.Length);

            // Mono closes only the service's side of a channel; .NET closes the client's too.
            clientSession.EndSession();
            Assert.False(ClientSessionService.Sessions.ContainsKey(token));
            Assert.All(contexts, context => Assert.Equal(CommunicationState.Closed, context.Channel.State));
        }
    }
}
