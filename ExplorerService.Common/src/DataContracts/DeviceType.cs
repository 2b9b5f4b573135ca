/*
 * Serializable enum that tells a physical device from an emulator.
 */
using System.Runtime.Serialization;

namespace ExplorerService.Common.DataContracts
{
    [DataContract]
    public enum DeviceType
    {
        [EnumMember]
        Device,
        [EnumMember]
        Emulator
    }
}
