/*
 * Opens WCF channels to the in-process services, playing both the phone and the desktop client,
 * and records every callback the services make so tests can wait for it. The static constructor
 * starts the services before any member of Client is first used, so they are opened once for the
 * whole run. Open reads the endpoints of the test's own App.config, and StartOperationSession and
 * StartPhoneSession build on it. ClientCallbacks turns each callback into one text line, and
 * Received polls for a line because callbacks arrive on other threads.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.Threading;
using ExplorerService.Common.DataContracts;
using ExplorerService.Common.DataContracts.Operations.OperationProgress;
using ExplorerService.Common.ServiceContracts;
using Xunit;

namespace ExplorerService.Tests
{
    /// <summary>
    /// Plays the phone and the desktop client: opens channels to the endpoints of App.config,
    /// served by IsolatedStorageExplorerService, started once for the whole run.
    /// </summary>
    public static class Client
    {
        static Client()
        {
            IsolatedStorageExplorerService.Start();
        }

        /// <summary>
        /// Exactly one configured endpoint must name T's full name as its contract, or Single
        /// throws. A net.tcp endpoint keeps its named binding configuration, and any other endpoint
        /// gets a default BasicHttpBinding. The host name is swapped by plain text replacement, so
        /// with "localhost:90" an address containing "localhost:80" is rewritten, and an 8080 port
        /// would become 9080. A callback object makes the channel duplex.
        /// </summary>
        public static T Open<T>(object callback = null, string hostName = "localhost:80")
        {
            var services = (ServicesSection)ConfigurationManager.GetSection("system.serviceModel/services");
            ServiceEndpointElement endpoint = services.Services.Cast<ServiceElement>()
                .SelectMany(service => service.Endpoints.Cast<ServiceEndpointElement>())
                .Single(element => element.Contract == typeof(T).FullName);
            Binding binding = endpoint.Binding == "netTcpBinding"
                ? (Binding)new NetTcpBinding(endpoint.BindingConfiguration)
                : new BasicHttpBinding();
            var address = new EndpointAddress(endpoint.Address.ToString().Replace("localhost:80", hostName));

            return callback == null
                ? ChannelFactory<T>.CreateChannel(binding, address)
                : DuplexChannelFactory<T>.CreateChannel(new InstanceContext(callback), binding, address);
        }

        /// <summary>
        /// Gets a client session token and starts an operation session under it.
        /// </summary>
        public static IClientOperationService StartOperationSession(ClientCallbacks callbacks, out Guid token)
        {
            // The token comes from a channel of its own, and the operation channel is then tied to
            // it, so PostOperation records this token as the operation's client.
            token = Open<IClientSessionService>().GetSessionToken();
            var operations = Open<IClientOperationService>(callbacks);
            operations.StartOperationSession(token);
            return operations;
        }

        public static Guid StartPhoneSession()
        {
            var phone = Open<IApplicationSessionService>();
            Guid applicationSessionId = phone.GetApplicationSessionId(
                new ApplicationInformation { ApplicationName = "Notes", DeviceType = DeviceType.Emulator });
            // Only the first heartbeat marks the session started, so StartMonitor lists it and
            // monitors are told of it.
            Assert.True(phone.Hearbeat(applicationSessionId));
            return applicationSessionId;
        }
    }

    /// <summary>
    /// The desktop client's side of the callbacks: keeps each call as a line, to be waited for.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ClientCallbacks :
        IApplicationMonitorServiceCallback, IClientOperationServiceCallback, IClientStreamingServiceCallback
    {
        /// <summary>
        /// Every call is kept and none is removed, so Received also matches a call made long
        /// before.
        /// </summary>
        private readonly List<string> _calls = new List<string>();

        /// <summary>
        /// GetNextChunk takes chunks from this queue; Dequeue throws when it is empty, so a test
        /// must fill it before a phone asks.
        /// </summary>
        public readonly Queue<byte[]> UploadChunks = new Queue<byte[]>();

        /// <summary>
        /// Polls up to 100 times, 100 ms apart, so it gives up after about ten seconds. The lock is
        /// needed because the callback behaviour lets several service calls run at once on WCF
        /// threads.
        /// </summary>
        public bool Received(string call)
        {
            for (int tries = 0; tries < 100; tries++)
            {
                lock (_calls)
                {
                    if (_calls.Contains(call))
                    {
                        return true;
                    }
                }
                Thread.Sleep(100);
            }
            return false;
        }

        private void Add(string call)
        {
            lock (_calls)
            {
                _calls.Add(call);
            }
        }

        public void SessionStarted(Guid applicationSessionId, ApplicationInformation applicationInformation)
        {
            Add("SessionStarted " + applicationSessionId + " " + applicationInformation.ApplicationName);
        }

        public void SessionLocked(Guid applicationSessionId, bool lockedByCurrentClient)
        {
            Add("SessionLocked " + applicationSessionId + " " + lockedByCurrentClient);
        }

        public void SessionUnlocked(Guid applicationSessionId)
        {
            Add("SessionUnlocked " + applicationSessionId);
        }

        public void SessionEnded(Guid applicationSessionId)
        {
            Add("SessionEnded " + applicationSessionId);
        }

        public void OperationProgress(Guid applicationSessionId, OperationProgress progress)
        {
            // For example, a report of 50 for operation X gives "OperationProgress X 50".
            Add(progress.GetType().Name + " " + progress.OperationId + " " + progress.TotalProgress);
        }

        public byte[] GetNextChunk()
        {
            return UploadChunks.Dequeue();
        }

        public void DownloadStreamChunkAvailable(byte[] chunk, long bytesLeft)
        {
            // BitConverter writes hyphenated hex, so bytes 1 and 2 with 5 left give "Chunk 01-02
            // 5".
            Add("Chunk " + BitConverter.ToString(chunk) + " " + bytesLeft);
        }
    }
}
