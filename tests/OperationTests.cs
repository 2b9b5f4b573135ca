/*
 * Drives operations end to end: a client posts them, the phone fetches them and reports progress,
 * and monitors see the session lock and unlock. Because xUnit builds a new instance for each test,
 * each test gets its own phone channel and a freshly heartbeated application session. No further
 * heartbeat is sent, so a test must finish within the 30-second session lifetime. The services run
 * in this process, so tests read and change ApplicationSessionService.Sessions directly.
 */
using System;
using System.Linq;
using ExplorerService.Common.DataContracts.Operations;
using ExplorerService.Common.DataContracts.Operations.OperationProgress;
using ExplorerService.Common.DataContracts.Operations.Requests;
using ExplorerService.Common.ServiceContracts;
using ExplorerService.Communication;
using Xunit;

namespace ExplorerService.Tests
{
    public class OperationTests
    {
        private readonly IApplicationOperationsService _phone = Client.Open<IApplicationOperationsService>();

        private readonly Guid _applicationSessionId = Client.StartPhoneSession();

        private Operation NewOperation(params RequestBase[] requests)
        {
            return new Operation
            {
                ApplicationSessionId = _applicationSessionId,
                Id = Guid.NewGuid(),
                OperationsToExecute = requests.ToList()
            };
        }

        [Fact]
        public void MonitorsAreToldSessionsStartLockUnlockAndEnd()
        {
            var holder = new ClientCallbacks();
            Guid holderToken;
            IClientOperationService operations = Client.StartOperationSession(holder, out holderToken);
            // The holder's monitor is registered under the same token as its operations, which
            // makes it see its own locks as True.
            Client.Open<IApplicationMonitorService>(holder).StartMonitor(holderToken);
            var other = new ClientCallbacks();
            var otherMonitor = Client.Open<IApplicationMonitorService>(other);
            // This monitor's token has no operation session, so every lock it hears of belongs to
            // another client.
            otherMonitor.StartMonitor(Client.Open<IClientSessionService>().GetSessionToken());

            // Sent by StartMonitor from the sessions already started, not by a heartbeat.
            Assert.True(other.Received("SessionStarted " + _applicationSessionId + " Notes"));
            Guid laterSessionId = Client.StartPhoneSession();
            // A session started after the monitor is reported by its first heartbeat instead.
            Assert.True(other.Received("SessionStarted " + laterSessionId + " Notes"));

            Operation operation = NewOperation();
            Assert.True(operations.PostOperation(operation));
            Assert.True(holder.Received("SessionLocked " + _applicationSessionId + " True"));
            Assert.True(other.Received("SessionLocked " + _applicationSessionId + " False"));

            // OperationCompleted is final: it removes the operation, clears Locked and tells every
            // monitor.
            Assert.True(_phone.PostOperationProgress(_applicationSessionId, new OperationCompleted { OperationId = operation.Id }));
            Assert.True(other.Received("SessionUnlocked " + _applicationSessionId));

            // Moving the expire time into the past stands in for 30 seconds without a heartbeat;
            // Ping then runs RemoveExpiredSessions, which removes the session and sends
            // SessionEnded.
            ApplicationSessionService.Sessions[_applicationSessionId].SessionExpireTime = DateTime.Now.AddSeconds(-1);
            Assert.True(otherMonitor.Ping());
            Assert.True(other.Received("SessionEnded " + _applicationSessionId));
        }

        [Fact]
        public void OperationReachesThePhoneAndEachReportReachesTheClientWhileTheSessionIsLocked()
        {
            var client = new ClientCallbacks();
            Guid token;
            IClientOperationService operations = Client.StartOperationSession(client, out token);
            Operation operation = NewOperation(
                new CreateDirectoryRequest { DirectoryPath = "Notes" }, new DeleteFileRequest { FilePath = "Notes/old.txt" });
            Assert.True(operations.PostOperation(operation));

            // The phone gets the oldest unsent operation of its session, which is then marked
            // sent, so the second fetch returns null.
            Operation fetched = _phone.GetNextOperation(_applicationSessionId);
            Assert.Equal(operation.Id, fetched.Id);
            // PostOperation filled in the client's token, which the test did not set.
            Assert.Equal(token, fetched.ClientSessionId);
            Assert.Equal(new[] { typeof(CreateDirectoryRequest), typeof(DeleteFileRequest) },
                fetched.OperationsToExecute.Select(request => request.GetType()));
            Assert.Null(_phone.GetNextOperation(_applicationSessionId));

            // Received and Progress reports are not final, so the operation stays queued and the
            // session locked until Completed.
            Assert.True(_phone.PostOperationProgress(_applicationSessionId, new OperationReceived { OperationId = operation.Id }));
            Assert.True(_phone.PostOperationProgress(_applicationSessionId, new OperationProgress { OperationId = operation.Id, TotalProgress = 50 }));
            Assert.True(ApplicationSessionService.Sessions[_applicationSessionId].Locked);
            Assert.True(_phone.PostOperationProgress(_applicationSessionId, new OperationCompleted { OperationId = operation.Id, TotalProgress = 100 }));

            // OperationReceived carries no TotalProgress, so its line ends with the default 0.
            Assert.True(client.Received("OperationReceived " + operation.Id + " 0"));
            Assert.True(client.Received("OperationProgress " + operation.Id + " 50"));
            Assert.True(client.Received("OperationCompleted " + operation.Id + " 100"));
            Assert.False(ApplicationSessionService.Sessions[_applicationSessionId].Locked);
            operations.EndOperationSession();
        }

        [Fact]
        public void CanceledOperationIsSeenByThePhoneAndItsReportReachesTheClient()
        {
            var client = new ClientCallbacks();
            Guid token;
            IClientOperationService operations = Client.StartOperationSession(client, out token);
            Operation operation = NewOperation(new DownloadFileRequest { FilePath = "Notes/big.txt" });
            Assert.True(operations.PostOperation(operation));
            Assert.Equal(operation.Id, _phone.GetNextOperation(_applicationSessionId).Id);
            // A sent operation is not cancelled until the client asks.
            Assert.False(_phone.CancelPending(_applicationSessionId, operation.Id));

            // CancelOperation looks the operation up by its id only, so a fresh channel without an
            // operation session can cancel it.
            Client.Open<IClientOperationService>(client).CancelOperation(operation.Id);
            Assert.True(_phone.CancelPending(_applicationSessionId, operation.Id));
            Assert.True(_phone.PostOperationProgress(_applicationSessionId, new OperationCanceled { OperationId = operation.Id }));
            Assert.True(client.Received("OperationCanceled " + operation.Id + " 0"));

            // Its final report removed the operation.
            Assert.False(_phone.CancelPending(_applicationSessionId, operation.Id));
            // With the operation gone, FindOperation returns null and the report is refused.
            Assert.False(_phone.PostOperationProgress(_applicationSessionId, new OperationProgress { OperationId = operation.Id }));
        }

        [Fact]
        public void PostIsRefusedForAnUnknownSessionOrOneLockedByAnotherClientUntilAFailureUnlocksIt()
        {
            Guid token;
            IClientOperationService holder = Client.StartOperationSession(new ClientCallbacks(), out token);
            // The second call overwrites token; the test only needs two distinct client sessions.
            IClientOperationService other = Client.StartOperationSession(new ClientCallbacks(), out token);
            // An unknown application session makes FindSession return null, so nothing is queued.
            Assert.False(holder.PostOperation(new Operation { ApplicationSessionId = Guid.NewGuid(), Id = Guid.NewGuid() }));

            Operation first = NewOperation();
            Assert.True(holder.PostOperation(first));
            // Refused because the session is locked and a queued operation belongs to the holder's
            // client session.
            Assert.False(other.PostOperation(NewOperation()));
            // The holder may post again, since every queued operation of this session is its own.
            Assert.True(holder.PostOperation(NewOperation()));

            Assert.True(_phone.PostOperationProgress(_applicationSessionId,
                new OperationFailedDueToException { OperationId = first.Id, ExceptionMessage = "Access denied" }));
            // The failure report removed first and cleared Locked; the holder's second operation
            // is still queued, but the lock check needs Locked too, so this post is accepted.
            Assert.True(other.PostOperation(NewOperation()));
        }
    }
}
