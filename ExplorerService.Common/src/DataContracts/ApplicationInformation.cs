/*
 * Serializable description an application sends about itself: device or emulator, version string,
 * device name and application name.
 */
using System;
using System.Runtime.Serialization;
using ExplorerService.Common.DataContracts;

namespace ExplorerService.Common.DataContracts
{
    [DataContract]
    public class ApplicationInformation
    {
        [DataMember]
        public DeviceType DeviceType { get; set;}

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string DeviceName { get; set; }

        [DataMember]
        public string ApplicationName { get; set; }
    }
}
