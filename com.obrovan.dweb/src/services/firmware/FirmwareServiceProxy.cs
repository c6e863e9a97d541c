/*
 * Sends firmware requests for a named host over the channel's connection, one remote call per
 * method, and converts each JSON reply to the return type with ToObject. Files can be uploaded,
 * read, listed by prefix, resolved to a full path, described and removed. Downloads go through a
 * queue whose contents, current device, per-device progress and result, and log can be polled.
 * StartDownload is the only method that chains calls: it looks up the newest file version for the
 * device, queues that version, then starts the queue.
 */
using System.Collections.Generic;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.util;

namespace com.obrovan.dweb.services.firmware
{
  public class FirmwareServiceProxy : BaseDWebServiceProxy
  {

    public FirmwareServiceProxy(DWebChannel channel)
      : base(channel)
    {
    } // FirmwareServiceProxy constructor

    public void InitDownloader(HostName hostName)
    {
      Connection.Invoke(new Rpc.Methods.Firmware.InitDownloader(hostName));
    }

    public void ShutdownDownloader(HostName hostName)
    {
      Connection.Invoke(new Rpc.Methods.Firmware.ShutdownDownloader(hostName));
    }

    /// <summary>
    /// Makes three remote calls in a fixed order. The version must be known before the device can
    /// be queued, and the start request comes after queuing so that the new entry is in the queue
    /// it starts. An exception from an earlier call stops the later ones.
    /// </summary>
    public void StartDownload(HostName hostName, DeviceAddress address)
    {
      string downloadVersion = GetLastFileVersionByLogicalAddress(hostName, address);
      Connection.Invoke(new Rpc.Methods.Firmware.QueueDownload(hostName, address, downloadVersion));
      // Carries only the host name, so it starts whatever is queued on that host, not just the
      // entry added above.
      Connection.Invoke(new Rpc.Methods.Firmware.StartQueuedDownloads(hostName));
    }

    /// <summary>
    /// Returns the remote integer without interpreting it; GetProgress below works the same way.
    /// </summary>
    public int GetResult(HostName hostName, DeviceAddress address)
    {
      return Connection.Invoke(new Rpc.Methods.Firmware.GetResult(hostName, address)).ToObject<int>();
    }

    public int GetProgress(HostName hostName, DeviceAddress address)
    {
      return Connection.Invoke(new Rpc.Methods.Firmware.GetProgress(hostName, address)).ToObject<int>();
    }

    public string GetDownloadLog(HostName hostName)
    {
      return Connection.Invoke(new Rpc.Methods.Firmware.GetDownloadLog(hostName)).ToObject<string>();
    }

    public DeviceAddress GetLoadingDevice(HostName hostName)
    {
      return Connection.Invoke(new Rpc.Methods.Firmware.GetLoadingDevice(hostName)).ToObject<DeviceAddress>();
    }

    public IList<DeviceAddress> GetDownloadQueue(HostName hostName)
    {
      return Connection.Invoke(new Rpc.Methods.Firmware.GetDownloadQueue(hostName)).ToObject<List<DeviceAddress>>();
    }

    public IList<string> GetFileList(HostName hostName, string prefix)
    {
      return Connection.Invoke(new Rpc.Methods.Firmware.GetFileList(hostName, prefix)).ToObject<List<string>>();
    }

    public string GetLastFileVersionByLogicalAddress(HostName hostName,
                                                     DeviceAddress logicalAddress)
    {
      return Connection.Invoke(new Rpc.Methods.Firmware.GetLastFileVersionByLogicalAddress(hostName, logicalAddress)).ToObject<string>();
    }

    public string GetLastFileVersionByType(HostName hostName, string type)
    {
      return Connection.Invoke(new Rpc.Methods.Firmware.GetLastFileVersionByType(hostName, type)).ToObject<string>();
    }

    public void AddFile(HostName hostName, string filename, byte[] data)
    {
      Connection.Invoke(new Rpc.Methods.Firmware.AddFile(hostName, filename, data));
    }

    public byte[] GetFile(HostName hostName, string filename)
    {
      // Reads the reply as a list of byte values and copies it into a new array.
      return Connection.Invoke(new Rpc.Methods.Firmware.GetFile(hostName, filename)).ToObject<List<byte>>().ToArray();
    }

    public void RemoveFile(HostName hostName, string filename)
    {
      Connection.Invoke(new Rpc.Methods.Firmware.RemoveFile(hostName, filename));
    }

    public void RemoveAllFiles(HostName hostName)
    {
      Connection.Invoke(new Rpc.Methods.Firmware.RemoveAllFiles(hostName));
    }

    public string GetFullPathName(HostName hostName, string filename)
    {
      return Connection.Invoke(new Rpc.Methods.Firmware.GetFullPathName(hostName, filename)).ToObject<string>();
    }

    public string GetFileInfo(HostName hostName, string filename)
    {
      return Connection.Invoke(new Rpc.Methods.Firmware.GetFileInfo(hostName, filename)).ToObject<string>();
    }
  } // public class
} // namespace DWeb
