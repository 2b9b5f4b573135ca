/*
 * Serializable node of a directory tree: its name, its path, its files and its child directories,
 * which are nodes of the same type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ExplorerService.Common.DataContracts
{
    [DataContract]
    public class DirectoryInformation
    {
        [DataMember]
        public List<FileInformation> Files { get; set; }

        /// <summary>
        /// Nesting this type allows a tree of any depth.
        /// </summary>
        [DataMember]
        public List<DirectoryInformation> Directories { get; set; }

        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
