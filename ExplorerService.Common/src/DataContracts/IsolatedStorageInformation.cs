/*
 * Serializable snapshot of isolated storage: top-level files and directory trees, plus the space
 * available and the quota, both stored as long.
 */
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;

namespace ExplorerService.Common.DataContracts
{
    [DataContract]
    public class IsolatedStorageInformation
    {
        [DataMember]
        public List<FileInformation> Files { get; set; }

        [DataMember]
        public List<DirectoryInformation> Directories { get; set; }

        [DataMember]
        public long AvailableSpace { get; set; }

        [DataMember]
        public long Quota { get; set; }
    }
}
