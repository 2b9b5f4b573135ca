/*
 * Request to create the directory at the given path.
 */
using System.Runtime.Serialization;

namespace ExplorerService.Common.DataContracts.Operations.Requests
{
    [DataContract]
    public class CreateDirectoryRequest : RequestBase
    {
        [DataMember]
        public string DirectoryPath { get; set; }
    }
}
