/*
 * Declares a single settable Guid, DeviceGuid.
 */
using System;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface IDevice
    {
        Guid DeviceGuid { get; set; }
    }
}
