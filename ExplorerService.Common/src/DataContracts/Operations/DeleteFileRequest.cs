/*
 * Request to delete the file at the given path, sent as one RequestBase item.
 */
using System.Runtime.Serialization;

namespace ExplorerService.Common.DataContracts.Operations
{
    [DataContract]
    public class DeleteFileRequest : RequestBase
    {
        [DataMember]
        public string FilePath { get; set; }
    }
}
