/*
 * Tests streaming in both directions between a phone session and a client session. Each test
 * instance opens a phone proxy, starts a phone session and gets a client token, and the stream
 * calls use them. One test checks that phone uploads reach the client's callbacks; the other
 * checks that the phone reads queued client chunks until an empty one.
 */
using System;
using System.Collections.Generic;
using ExplorerService.Common.ServiceContracts;
using ExplorerService.Communication;
using Xunit;

namespace ExplorerService.Tests
{
    public class StreamingTests
    {
        private readonly IApplicationStreamingService _phone = Client.Open<IApplicationStreamingService>();

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own phone session and
        /// token.
        /// </summary>
        private readonly Guid _applicationSessionId = Client.StartPhoneSession();

        private readonly Guid _token = Client.Open<IClientSessionService>().GetSessionToken();

        [Fact]
        public void ClientDownloadsTheChunksThePhoneSends()
        {
            var client = new ClientCallbacks();
            var stream = Client.Open<IClientStreamingService>(client);
            Guid streamId = stream.BeginDownloadStream(_token);

            _phone.UploadStreamChunk(_applicationSessionId, streamId, new byte[] { 1, 2 }, 1);
            _phone.UploadStreamChunk(_applicationSessionId, streamId, new byte[] { 3 }, 0);
            // The expected text pairs the chunk's bytes, { 1, 2 } written as 01-02, with the last
            // argument passed to UploadStreamChunk.
            Assert.True(client.Received("Chunk 01-02 1"));
            Assert.True(client.Received("Chunk 03 0"));

            stream.EndStream();
            Assert.Null(ClientStreamingService.FindStream(streamId));
        }

        [Fact]
        public void PhoneReadsTheClientsUploadUntilAnEmptyChunk()
        {
            var stream = Client.Open<IClientStreamingService>(new ClientCallbacks());
            Guid streamId = stream.BeginUploadStream(_token);

            // Mono can't send GetNextChunk to the client's channel from the phone's call, so the
            // test's own callback stands in for that channel.
            var client = new ClientCallbacks();
            client.UploadChunks.Enqueue(new byte[] { 1, 2 });
            client.UploadChunks.Enqueue(new byte[] { 3 });
            client.UploadChunks.Enqueue(new byte[0]);
            // Streams is shared static state, so the entry is replaced under its lock.
            lock (ClientStreamingService.Streams)
            {
                ClientStreamingService.Streams[streamId] = client;
            }

            var file = new List<byte>();
            byte[] chunk;
            // The empty third chunk ends the loop, so only 1, 2 and 3 are collected.
            while ((chunk = _phone.GetNextStreamChunk(_applicationSessionId, streamId)).Length > 0)
            {
                file.AddRange(chunk);
            }
            Assert.Equal(new byte[] { 1, 2, 3 }, file);

            stream.EndStream();
            // After EndStream the phone gets an empty chunk for this stream id.
            Assert.Empty(_phone.GetNextStreamChunk(_applicationSessionId, streamId));
        }
    }
}
