/*
 * Request to write a file, with the id of the stream that supplies its bytes.
 */
using System;
using System.Runtime.Serialization;

namespace ExplorerService.Common.DataContracts.Operations.Requests
{
    [DataContract]
    public class UploadFileRequest : RequestBase
    {
        [DataMember]
        public Guid UploadStreamId { get; set; }

        [DataMember]
        public string FilePath { get; set; }
    }
}
