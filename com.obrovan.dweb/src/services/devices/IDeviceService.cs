/*
 * Declares the operations for reading and writing typed properties on devices reached through a
 * named host. A property is located by a chain of keys: host, device address, object identifier,
 * instance number and property number. The listing methods return the values for the upper levels
 * of that chain, and the name and count methods describe what sits at each level. Each fixed type
 * has its own getter and setter pair, while GetProperty, SetProperty and WaitProperty pass the
 * value as an object.
 */
using com.obrovan.dweb.util;

using System.Collections.Generic;

namespace com.obrovan.dweb.services.devices
{
    public interface IDeviceService
    {
        /// <summary>
        /// The element type here is DeviceAddressType, which differs from the DeviceAddress type
        /// taken by the other methods.
        /// </summary>
        IList<DeviceAddressType> GetLogicalAddresses(HostName hostName);
        /// <summary>
        /// Object identifiers are 16-bit signed values, listed for one logical address on one host.
        /// </summary>
        IList<short> GetObjectIdentifiers(HostName hostName, DeviceAddress logicalAddress);
        string GetObjectClassName(HostName hostName, DeviceAddress logicalAddress, short objectId);
        /// <summary>
        /// From here on an object is narrowed to one instance by an 8-bit signed number, so at most
        /// 256 distinct instance values fit.
        /// </summary>
        string GetObjectName(HostName hostName, DeviceAddress logicalAddress, short objectId, sbyte instanceNr);
        /// <summary>
        /// The count is an int, but property numbers elsewhere are sbyte, so a count above 256
        /// cannot be matched by distinct property numbers.
        /// </summary>
        int GetNumberOfProperties(HostName hostName, DeviceAddress logicalAddress, short objectId, sbyte instanceNr);
        string GetPropertyName(HostName hostName, DeviceAddress logicalAddress, short objectId, sbyte instanceNr, sbyte propertyNumber);
        /// <summary>
        /// The INT8, INT16 and INT32 accessors use signed C# types, and their U variants use
        /// unsigned types of the same width; for example, INT16U maps to ushort with a range of 0
        /// to 65535.
        /// </summary>
        sbyte GetINT8Property(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber);
        void SetINT8Property(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber, sbyte propertyValue);
        byte GetINT8UProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber);
        void SetINT8UProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber, byte propertyValue);
        short GetINT16Property(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber);
        void SetINT16Property(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber, short propertyValue);
        ushort GetINT16UProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber);
        void SetINT16UProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber, ushort propertyValue);
        int GetINT32Property(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber);
        void SetINT32Property(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber, int propertyValue);
        uint GetINT32UProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber);
        void SetINT32UProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber, uint propertyValue);
        string GetStringProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber);
        void SetStringProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber, string propertyValue);
        /// <summary>
        /// Array accessors exist only for 8-bit and 16-bit element types; there is no INT32 array
        /// pair.
        /// </summary>
        sbyte[] GetINT8ArrayProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber);
        void SetINT8ArrayProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber, sbyte[] propertyValue);
        byte[] GetINT8UArrayProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber);
        void SetINT8UArrayProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber, byte[] propertyValue);
        short[] GetINT16ArrayProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber);
        void SetINT16ArrayProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber, short[] propertyValue);
        ushort[] GetINT16UArrayProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber);
        void SetINT16UArrayProperty(HostName hostName, DeviceAddress deviceAddress, short objectId, sbyte instanceNr, sbyte propertyNumber, ushort[] propertyValue);
        /// <summary>
        /// The result comes back as object, so a caller must cast it before using it as a typed
        /// value.
        /// </summary>
        object GetProperty(HostName hostName, DeviceAddress deviceAddress, short hardwareObjectId, sbyte hardwareInstanceNr, sbyte propertyNumber, DeviceService.PropertyType propertyType, object parameter, bool useSetMessage);
        /// <summary>
        /// Unlike GetProperty, this method takes no PropertyType, so the value's type is carried
        /// only by the object passed in.
        /// </summary>
        void SetProperty(HostName hostName, DeviceAddress deviceAddress, short hardwareObjectId, sbyte hardwareInstanceNr, sbyte propertyNumber, object propertyValue);
        /// <summary>
        /// Takes a PropertyType like GetProperty, adds an int bound named maxTimeToWait, and also
        /// returns object.
        /// </summary>
        object WaitProperty(HostName hostName, DeviceAddress deviceAddress, short hardwareObjectId, sbyte hardwareInstanceNr, sbyte propertyNumber, DeviceService.PropertyType propertyType, int maxTimeToWait);
        /// <summary>
        /// Both arguments are DeviceAddress values with the bus address first, so swapping them
        /// still compiles.
        /// </summary>
        void SetLogicalAddress(HostName hostName, DeviceAddress busAddress, DeviceAddress logicalAddress);
        bool IsDiscovering(HostName hostName);
    }
}
