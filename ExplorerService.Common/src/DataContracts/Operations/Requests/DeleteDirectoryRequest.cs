/*
 * Request to delete the directory at the given path.
 */
using System.Runtime.Serialization;

namespace ExplorerService.Common.DataContracts.Operations.Requests
{
    [DataContract]
    public class DeleteDirectoryRequest : RequestBase
    {
        [DataMember]
        public string DirectoryPath { get; set; }
    }
}
