/*
 * Serializable entry for one file: its path, its file name and its extension as separate strings.
 */
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;
using ExplorerService.Common.DataContracts;

namespace ExplorerService.Common.DataContracts 
{
    [DataContract]
    public class FileInformation
    {
        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string Extension { get; set; }
    }
}
