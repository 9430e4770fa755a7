using RALROZA.Model.Interfaces.Configuration;
using SQLite;
using System;

namespace RALROZA.Model.sqlitenet.Configuration
{
    /// <summary>
    /// The one row naming this device.
    /// </summary>
    public class Device : IDevice
    {
        [PrimaryKey]
        public Guid DeviceGuid { get; set; }
    }
}
