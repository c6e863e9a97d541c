/*
 * Turns each device operation into one remote call on the inherited Connection and converts the
 * JSON reply to the declared return type with ToObject. Scalar replies are read as sbyte, Int16,
 * int, string or bool. Array replies are read as lists and copied to arrays. Setters send their
 * request and do not read the reply, so only an exception from Invoke reaches the caller. The
 * generic property calls refer to DeviceService.PropertyType, and their results are returned as
 * untyped objects.
 */
using System;
using System.Collections.Generic;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.services.devices
{

  public class DeviceServiceProxy : BaseDWebServiceProxy
  {
    /// <summary>
    /// Hands the channel to the base class, which provides the Connection used by every method.
    /// </summary>
    public DeviceServiceProxy(DWebChannel channel)
      : base(channel)
    {
    } // constructor

    // Methods:
    #region Methods

    public IList<DeviceAddressType> GetLogicalAddresses(HostName hostName)
    {
      return Connection.Invoke(new Rpc.Methods.Device.GetLogicalAddresses(hostName)).ToObject<List<DeviceAddressType>>();
    } // GetLogicalAddresses method
    #endregion

    public IList<Int16> GetObjectIdentifiers(HostName hostName, DeviceAddress logicalAddress)
    {
      // The list is deserialized as List<Int16> and returned through the IList interface.
      return Connection.Invoke(new Rpc.Methods.Device.GetObjectIdentifiers(hostName, logicalAddress)).ToObject<List<Int16>>();
    } // GetObjectIdentifiers method

    public string GetObjectClassName(HostName hostName, DeviceAddress logicalAddress, Int16 objectId)
    {
      return Connection.Invoke(new Rpc.Methods.Device.GetObjectClassName(hostName, logicalAddress, objectId)).ToObject<string>();
    } // GetObjectClassName method

    public string GetObjectName(HostName hostName, DeviceAddress logicalAddress, Int16 objectId, sbyte instanceNr)
    {
      return Connection.Invoke(new Rpc.Methods.Device.DeviceGetObjectName(hostName, logicalAddress, objectId, instanceNr)).ToObject<string>();
    } // GetObjectName method

    public int GetNumberOfProperties(HostName hostName, DeviceAddress logicalAddress, Int16 objectId, sbyte instanceNr)
    {
      return Connection.Invoke(new Rpc.Methods.Device.DeviceGetNumberOfProperties(hostName, logicalAddress, objectId, instanceNr)).ToObject<int>();
    } // GetNumberOfProperties method

    public string GetPropertyName(HostName hostName, DeviceAddress logicalAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      return Connection.Invoke(new Rpc.Methods.Device.DeviceGetPropertyName(hostName, logicalAddress, objectId, instanceNr, propertyNumber)).ToObject<string>();
    } // GetPropertyName method

    // Single properties
    #region get/set single property methods

    public sbyte GetByteProperty(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      // Converts the reply directly to sbyte; DeviceService reads this same value as unsigned when
      // it is asked to.
      return Connection.Invoke(new Rpc.Methods.Device.DeviceGetByteProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber)).ToObject<sbyte>();
    } // GetByteProperty method

    public void SetByteProperty(  HostName hostName,
                                  DeviceAddress deviceAddress,
                                  Int16 objectId,
                                  sbyte instanceNr,
                                  sbyte propertyNumber,
                                  sbyte propertyValue)
    {
      // The result of Invoke is discarded, so the only failures a caller sees are exceptions from
      // Invoke itself. The other setters work the same way.
      Connection.Invoke(new Rpc.Methods.Device.SetByteProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber, propertyValue));
    } // SetByteProperty method

    public Int16 GetShortProperty(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      return Connection.Invoke(new Rpc.Methods.Device.DeviceGetShortProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber)).ToObject<Int16>();
    } // GetShortProperty method

    public void SetShortProperty( HostName hostName,
                                  DeviceAddress deviceAddress, 
                                  Int16 objectId, 
                                  sbyte instanceNr,
                                  sbyte propertyNumber, 
                                  Int16 propertyValue)
    {
      Connection.Invoke(new Rpc.Methods.Device.SetShortProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber, propertyValue));
    } // SetShortProperty method

    public Int32 GetIntProperty(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      // Converts with ToObject<int>, which is the same type as the declared Int32 return.
      return Connection.Invoke(new Rpc.Methods.Device.DeviceGetIntProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber)).ToObject<int>();
    } // GetIntProperty method

    public void SetIntProperty( HostName hostName, 
                                DeviceAddress deviceAddress,
                                Int16 objectId,
                                sbyte instanceNr,
                                sbyte propertyNumber,
                                Int32 propertyValue)
    {
      Connection.Invoke(new Rpc.Methods.Device.SetIntProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber, propertyValue));
    } // SetIntProperty method

    public string GetStringProperty(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      return Connection.Invoke(new Rpc.Methods.Device.GetStringProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber)).ToObject<string>();
    } // GetStringProperty method

    public void SetStringProperty(HostName hostName, 
                                  DeviceAddress deviceAddress,
                                  Int16 objectId,
                                  sbyte instanceNr,
                                  sbyte propertyNumber, 
                                  string propertyValue)
    {
      Connection.Invoke(new Rpc.Methods.Device.SetStringProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber, propertyValue));
    } // SetStringProperty method

    #endregion // get/set single property methods

    // Array properties
    #region get/set array property

    public sbyte[] GetByteArrayProperty(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      // Reads the reply as a list of signed bytes and copies it into a new array. DeviceService
      // then either returns this array as is or converts it to unsigned.
      return Connection.Invoke(new Rpc.Methods.Device.GetByteArrayProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber)).ToObject<List<sbyte>>().ToArray();
    } // GetByteArrayProperty method

    public void SetByteArrayProperty( HostName hostName,
                                      DeviceAddress deviceAddress,
                                      Int16 objectId,
                                      sbyte instanceNr,
                                      sbyte propertyNumber,
                                      sbyte[] propertyValue)
    {
      // The caller's array is passed to the request object as is.
      Connection.Invoke(new Rpc.Methods.Device.SetByteArrayProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber, propertyValue));
    } // SetByteArrayProperty method


    public Int16[] GetShortArrayProperty(HostName hostName, DeviceAddress deviceAddress, Int16 objectId, sbyte instanceNr, sbyte propertyNumber)
    {
      // Reads the reply as a list of Int16 and copies it into a new array.
      return Connection.Invoke(new Rpc.Methods.Device.DeviceGetShortArrayProperties(hostName, deviceAddress, objectId, instanceNr, propertyNumber)).ToObject<List<Int16>>().ToArray();
    } // GetShortArrayProperty method

    public void SetShortArrayProperty(HostName hostName, 
                                      DeviceAddress deviceAddress,
                                      Int16 objectId,
                                      sbyte instanceNr,
                                      sbyte propertyNumber,
                                      Int16[] propertyValue)
    {
      Connection.Invoke(new Rpc.Methods.Device.SetShortArrayProperty(hostName, deviceAddress, objectId, instanceNr, propertyNumber, propertyValue));
    } // SetShortArrayProperty method

    #endregion // get/set array property

    #region generic get/set property methods

    public object GetProperty( HostName hostName, 
                               DeviceAddress deviceAddress, 
                               Int16 hardwareObjectId, 
                               sbyte hardwareInstanceNr, 
                               sbyte propertyNumber, 
                               DeviceService.PropertyType propertyType, 
                               object parameter, 
                               bool useSetMessage)
    {
      // ToObject<object> leaves the concrete type to the JSON reader. Nothing here narrows the
      // result to the width that propertyType names.
      return Connection.Invoke(new Rpc.Methods.Device.DeviceGetProperty(hostName, deviceAddress, hardwareObjectId, hardwareInstanceNr, propertyNumber, propertyType, parameter, useSetMessage )).ToObject<object>();
    } // GetProperty method

    public void SetProperty( HostName hostName,
                             DeviceAddress deviceAddress, 
                             Int16 hardwareObjectId,
                             sbyte hardwareInstanceNr, 
                             sbyte propertyNumber,
                             object propertyValue)

    {
      // The value's runtime type is whatever the caller passed; it is not checked against a
      // PropertyType here.
      Connection.Invoke(new Rpc.Methods.Device.SetProperty(hostName, deviceAddress, hardwareObjectId, hardwareInstanceNr, propertyNumber, propertyValue));
    } // SetProperty method

    public object WaitProperty( HostName hostName, 
                                DeviceAddress deviceAddress,
                                Int16 hardwareObjectId, 
                                sbyte hardwareInstanceNr, 
                                sbyte propertyNumber, 
                                DeviceService.PropertyType propertyType, 
                                int maxTimeToWait)
    {
      // Returns whatever the remote call yields as an untyped object. Nothing here enforces
      // maxTimeToWait locally.
      return Connection.Invoke(new Rpc.Methods.Device.WaitProperty(hostName, deviceAddress, hardwareObjectId, hardwareInstanceNr, propertyNumber, propertyType, maxTimeToWait)).ToObject<object>();
    } // WaitProperty method

    #endregion // generic get/set property methods

    public void SetLogicalAddress( HostName hostName,
                                   DeviceAddress busAddress,
                                   DeviceAddress logicalAddress)
    {
      // Sends the bus address and the logical address together in a single request.
      Connection.Invoke(new Rpc.Methods.Device.SetLogicalAddress(hostName, busAddress, logicalAddress));
    } // SetLogicalAddress method

    public bool IsDiscovering(HostName hostName)
    {
      // Converts the reply to bool, so a reply that is not a boolean makes the conversion fail.
      return Connection.Invoke(new Rpc.Methods.Device.IsDiscovering(hostName)).ToObject<bool>();
    } // IsDiscovering method

  } // class
} // namespace DWeb
