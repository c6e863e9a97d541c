/*
 * Exposes typed read and write access to device properties, plus object and property discovery,
 * logical addressing and a discovery flag, all by delegating to DeviceServiceProxy. The proxy only
 * carries signed 8-, 16- and 32-bit values, so each unsigned accessor converts its value to the
 * signed type with the same bit pattern before writing, and converts it back after reading. For
 * example, a byte 200 travels as -56 and is read back as 200. Scalar setters for unsigned types
 * call the signed setters here rather than the proxy, so both kinds of write send the same
 * request. Array accessors convert element by element into new arrays. The service declares no
 * events and ignores those delivered to it.
 */
using System;
using System.Collections.Generic;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.services.devices
{

  public class DeviceService : BaseDWebService<DeviceServiceProxy>, IDeviceService
  {

    /// <summary>
    /// The proxy built here is the ServiceProxy that every method below calls through.
    /// </summary>
    public DeviceService(DWebChannel channel)
      : base(new DeviceServiceProxy(channel))
    {
    } // DeviceService constructor

    /// <summary>
    /// The body is empty, so events delivered to this service are ignored.
    /// </summary>
    public override void OnDWebEvent(AbstractServerDataEvent evt)
    {
    } // OnDWebEvent method

    /// <summary>
    /// Returns a new empty list, so this service declares no event templates to its base class.
    /// </summary>
    protected override List<EventTemplate> GetServiceEvents()
    {
      return new List<EventTemplate>();
    } // GetServiceEvents method

    public IList<DeviceAddressType> GetLogicalAddresses(HostName hostName)
    {
      return ServiceProxy.GetLogicalAddresses(hostName);
    }

    /// <summary>
    /// These calls walk a device's structure. A logical address gives its object identifiers, and
    /// an identifier gives its class name. Adding an instance number gives the object name and the
    /// property count, and adding a property number gives the property name.
    /// </summary>
    public IList<Int16> GetObjectIdentifiers(HostName hostName, DeviceAddress logicalAddress)
    {
      return ServiceProxy.GetObjectIdentifiers(hostName, logicalAddress);
    }

    public string GetObjectClassName(HostName hostName, DeviceAddress logicalAddress, Int16 objectId)
    {
      return ServiceProxy.GetObjectClassName(hostName, logicalAddress, objectId);
    }

    public string GetObjectName(HostName hostName, DeviceAddress logicalAddress, Int16 objectId, sbyte instanceNr)
    {
      return ServiceProxy.GetObjectName(hostName, logicalAddress, objectId, instanceNr);
    }

    public int GetNumberOfProperties(HostName hostName, DeviceAddress logicalAddress, Int16 objectId, sbyte instanceNr)
    {
      return ServiceProxy.GetNumberOfProperties(hostName, logicalAddress, objectId, instanceNr);
    }

    public string GetPropertyName(HostName hostName, DeviceAddress logicalAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      return ServiceProxy.GetPropertyName(hostName, logicalAddress, objectId, instanceNr, propertyNumber);
    }

    #region INT8 properties

    /// <summary>
    /// Uses the proxy's byte getter and returns the signed value as received.
    /// </summary>
    public sbyte GetINT8Property(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      return ServiceProxy.GetByteProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber);
    } // GetINT8Property method

    public void SetINT8Property( HostName hostName,
                                 DeviceAddress deviceAddress, 
                                 Int16 objectId, 
                                 sbyte instanceNr, 
                                 sbyte propertyNumber,
                                 sbyte propertyValue)
    {
      ServiceProxy.SetByteProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber, propertyValue);
    } // SetINT8Property method

    #endregion // INT8 properties

    #region INT8U properties

    /// <summary>
    /// The cast keeps the bits and changes only how they are read. For example, -56 becomes 200,
    /// while 0 through 127 are unchanged.
    /// </summary>
    public byte GetINT8UProperty( HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      return (byte)ServiceProxy.GetByteProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber);
    } // GetINT8UProperty method

    public void SetINT8UProperty( HostName hostName,
                                  DeviceAddress deviceAddress,
                                  Int16 objectId, 
                                  sbyte instanceNr,
                                  sbyte propertyNumber,
                                  byte propertyValue)
    {
      sbyte value = (sbyte)propertyValue;
      // Values from 0 to 127 already fit in sbyte and skip the adjustment.
      if (propertyValue > 127)
      {
        // Moves values above 127 down by 256 to the signed value with the same bits. For example,
        // 200 - 255 - 1 = -56, and 255 becomes -1.
        value = (sbyte)(propertyValue - 0xff - 1);
      }
      // Goes through the signed setter, so the device sees the same request that SetINT8Property
      // would send for the converted value.
      SetINT8Property( hostName, deviceAddress, objectId, instanceNr, propertyNumber,value);

    } // SetINT8UProperty method

    #endregion // INT8U properties

    #region  INT16 properties

    public Int16 GetINT16Property(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      return ServiceProxy.GetShortProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber);
    } // GetINT16Property method

    public void SetINT16Property( HostName hostName,
                                  DeviceAddress deviceAddress, 
                                  Int16 objectId,
                                  sbyte instanceNr,
                                  sbyte propertyNumber,
                                  Int16 propertyValue)
    {
      ServiceProxy.SetShortProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber, propertyValue);
    } // SetINT16Property method

    #endregion // INT16 properties

    #region INT16U properties

    public UInt16 GetINT16UProperty( HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      // Reinterprets the signed 16-bit reply; for example, -25536 becomes 40000 and -1 becomes
      // 65535.
      return (UInt16)ServiceProxy.GetShortProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber);
    } // GetINT16UProperty method


    public void SetINT16UProperty(HostName hostName, 
                                  DeviceAddress deviceAddress,
                                  Int16 objectId,
                                  sbyte instanceNr, 
                                  sbyte propertyNumber,
                                  UInt16 propertyValue)
    {
      Int16 value = (Int16)propertyValue;
      // Values up to 32767 fit in Int16 and need no adjustment.
      if (propertyValue > 32767)
      {
        // Subtracts 65536 to reach the signed value with the same bits. For example, 40000 - 65535
        // - 1 = -25536.
        value = (Int16)(propertyValue - 0xffff - 1);
      }
      SetINT16Property( hostName, deviceAddress, objectId, instanceNr, propertyNumber,value);
    } // SetINT16UProperty method

    #endregion // INT16U properties

    #region INT32 properties

    public Int32 GetINT32Property(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      return ServiceProxy.GetIntProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber);
    } // GetINT32Property method

    public void SetINT32Property( HostName hostName,
                                  DeviceAddress deviceAddress,
                                  Int16 objectId,
                                  sbyte instanceNr, 
                                  sbyte propertyNumber,
                                  Int32 propertyValue)
    {
      ServiceProxy.SetIntProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber, propertyValue);
    } // SetINT32Property method

    #endregion // INT32 properties

    #region INT32U properties

    public UInt32 GetINT32UProperty(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      // Reinterprets the signed reply; for example, -1 becomes 4294967295, and non-negative values
      // are unchanged.
      return (UInt32)ServiceProxy.GetIntProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber);
    } // GetINT32UProperty method

    public void SetINT32UProperty(HostName hostName, 
                                  DeviceAddress deviceAddress,
                                  Int16 objectId,
                                  sbyte instanceNr,
                                  sbyte propertyNumber, 
                                  UInt32 propertyValue)
    {
      Int32 value = (Int32)propertyValue;
      // Only values from 2147483648 upward differ when read as Int32.
      if (propertyValue > 2147483647)
      {
        // In an unchecked context the cast alone already wraps, so 4294967295 becomes -1.
        // Subtracting -1 and then 1 leaves that value unchanged.
        value = (Int32)propertyValue - (-1) - 1;
      }
      SetINT32Property(hostName, deviceAddress, objectId, instanceNr, propertyNumber,value);
    } // SetINT32UProperty method
    #endregion // INT32U properties

    // Strings


    public string GetStringProperty(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      // Strings pass through unchanged in both directions.
      return ServiceProxy.GetStringProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber);
    } // GetStringProperty method

    public void SetStringProperty( HostName hostName,
                                   DeviceAddress deviceAddress,
                                   Int16 objectId,
                                   sbyte instanceNr,
                                   sbyte propertyNumber,
                                   string propertyValue)
    {
      ServiceProxy.SetStringProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber, propertyValue);
    } // SetStringProperty method


    // Arrays

    public sbyte[] GetINT8ArrayProperty(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      // Returns the proxy's array itself, with no copy or conversion.
      return ServiceProxy.GetByteArrayProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber);
    } // GetINT8ArrayProperty method

    public void SetINT8ArrayProperty( HostName hostName,
                                      DeviceAddress deviceAddress, 
                                      Int16 objectId,
                                      sbyte instanceNr,
                                      sbyte propertyNumber,
                                      sbyte[] propertyValue)
    {
      ServiceProxy.SetByteArrayProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber, propertyValue);
    } // SetINT8ArrayProperty method

    public byte[] GetINT8UArrayProperty(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      // An empty reply yields an empty result, because the new array takes the length of the
      // reply.
      sbyte[] data = ServiceProxy.GetByteArrayProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber);
      byte[] property = new byte[data.Length];
      for (int i = 0; i < data.Length; i++)
      {
        // Reinterprets each element, so -1 becomes 255 and -128 becomes 128.
        property[i] = (byte)data[i];
      }
      return property;
    } // GetINT8UArrayProperty method


    public void SetINT8UArrayProperty( HostName hostName,
                                       DeviceAddress deviceAddress,
                                       Int16 objectId,
                                       sbyte instanceNr,
                                       sbyte propertyNumber,
                                       byte[] propertyValue)
    {
      // A null array throws at Length before any request is sent.
      sbyte[] property = new sbyte[propertyValue.Length];
      for (int i = 0; i < propertyValue.Length; i++)
      {
        // Reinterprets each element, so 200 becomes -56 and 255 becomes -1. The order and count of
        // elements are kept.
        property[i] = (sbyte)propertyValue[i];
      }

      ServiceProxy.SetByteArrayProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber, property);
    } // SetINT8UArrayProperty method

    public Int16[] GetINT16ArrayProperty(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      return ServiceProxy.GetShortArrayProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber);
    } // GetINT16ArrayProperty method

    public void SetINT16ArrayProperty( HostName hostName,
                                       DeviceAddress deviceAddress,
                                       Int16 objectId,
                                       sbyte instanceNr,
                                       sbyte propertyNumber,
                                       Int16[] propertyValue)
    {
      ServiceProxy.SetShortArrayProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber, propertyValue);
    } // SetINT16ArrayProperty method

    public UInt16[] GetINT16UArrayProperty(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      // Copies the signed reply into a new unsigned array of the same length.
      Int16[] data = ServiceProxy.GetShortArrayProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber);
      UInt16[] property = new UInt16[data.Length];
      for (int i = 0; i < data.Length; i++)
      {
        // For example, -25536 becomes 40000.
        property[i] = (UInt16)data[i];
      }
      return property;
    } // GetINT16UArrayProperty method


    public void SetINT16UArrayProperty( HostName hostName,
                                        DeviceAddress deviceAddress, 
                                        Int16 objectId,
                                        sbyte instanceNr, 
                                        sbyte propertyNumber, 
                                        UInt16[] propertyValue)
    {
      // A null array throws at Length before any request is sent.
      Int16[] property = new Int16[propertyValue.Length];
      for (int i = 0; i < propertyValue.Length; i++)
      {
        // For example, 40000 becomes -25536 and 65535 becomes -1.
        property[i] = (Int16)propertyValue[i];
      }

      ServiceProxy.SetShortArrayProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber, property);
    } // SetINT16UArrayProperty method

    #region generic get/set property methods

    /// <summary>
    /// Names the expected value type for GetProperty and WaitProperty. The proxy refers to this
    /// nested enum and passes the chosen member into the remote request unchanged.
    /// </summary>
    public enum PropertyType
    {
      NULL,
      STRING,
      BOOLEAN,
      INT8,
      INT8U,
      INT16,
      INT16U,
      INT32,
      INT32U,
      INT8_ARRAY,
      INT8U_ARRAY,
      INT16_ARRAY,
      INT16U_ARRAY
    }

    /// <summary>
    /// The result comes back as object, so the caller must convert it. The propertyType, parameter
    /// and useSetMessage arguments are forwarded without being checked here.
    /// </summary>
    public object GetProperty( HostName hostName,
                               DeviceAddress deviceAddress,
                               Int16 hardwareObjectId,
                               sbyte hardwareInstanceNr,
                               sbyte propertyNumber,
                               PropertyType propertyType,
                               object parameter,
                               bool useSetMessage)
    {
      return ServiceProxy.GetProperty(hostName, deviceAddress, hardwareObjectId, hardwareInstanceNr, propertyNumber, propertyType, parameter, useSetMessage );
    }

    /// <summary>
    /// The value keeps whatever runtime type the caller gives it. Nothing here checks it against a
    /// PropertyType or converts unsigned values as the typed setters do.
    /// </summary>
    public void SetProperty( HostName hostName,
                             DeviceAddress deviceAddress,
                             Int16 hardwareObjectId,
                             sbyte hardwareInstanceNr,
                             sbyte propertyNumber,
                             object propertyValue)
    {
      ServiceProxy.SetProperty(hostName, deviceAddress, hardwareObjectId, hardwareInstanceNr, propertyNumber, propertyValue);
    }

    /// <summary>
    /// Passes maxTimeToWait through exactly as given; this method neither limits nor converts it.
    /// </summary>
    public object WaitProperty( HostName hostName,
                                DeviceAddress deviceAddress,
                                Int16 hardwareObjectId,
                                sbyte hardwareInstanceNr,
                                sbyte propertyNumber,
                                PropertyType propertyType,
                                int maxTimeToWait)
    {
      return ServiceProxy.WaitProperty(hostName, deviceAddress, hardwareObjectId, hardwareInstanceNr, propertyNumber, propertyType, maxTimeToWait);
    }

    #endregion // generic get/set property methods

    /// <summary>
    /// Sends both addresses in a single request; neither is validated here.
    /// </summary>
    public void SetLogicalAddress( HostName hostName,
                                   DeviceAddress busAddress,
                                   DeviceAddress logicalAddress)
    {
      ServiceProxy.SetLogicalAddress(hostName, busAddress, logicalAddress);
    }

    public bool IsDiscovering(HostName hostName)
    {
      return ServiceProxy.IsDiscovering(hostName);
    }

  } // DeviceService class
} // namespace DWeb
