/*
 * Request to read a file, with the id of the stream that carries its bytes.
 */
using System;
using System.Runtime.Serialization;

namespace ExplorerService.Common.DataContracts.Operations.Requests
{
    [DataContract]
    public class DownloadFileRequest : RequestBase
    {
        [DataMember]
        public Guid DownloadStreamId { get; set; }

        [DataMember]
        public string FilePath { get; set; }
    }
}
