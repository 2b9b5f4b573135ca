/*
 * Base type for each request in an operation, carrying the request's own id.
 */
using System;
using System.Runtime.Serialization;

namespace ExplorerService.Common.DataContracts.Operations
{

    /// <summary>
    /// Any request subtype left out of this list fails to serialize inside
    /// Operation.OperationsToExecute.
    /// </summary>
    [KnownType(typeof(Requests.DeleteDirectoryRequest))]
    [KnownType(typeof(Requests.UploadFileRequest))]
    [KnownType(typeof(Requests.DownloadFileRequest))]
    [KnownType(typeof(DeleteFileRequest))]
    [KnownType(typeof(Requests.CreateDirectoryRequest))]

    [DataContract]
    public class RequestBase
    {
        [DataMember]
        public Guid Id { get; set; }
    }
}
