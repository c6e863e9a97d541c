/*
 * Connects to the unit through a DWebChannelComponent and reports the result to the form: OnConnected
 * once the channel is discovered, OnError with the channel's error code while it is not. The URL,
 * user and password the command line leaves out come from the saved Settings; when those say to use
 * discovery, the URL is that of the saved unit (by its UDN) as UPnP discovery finds it.
 */
using System;
using com.obrovan.agri.discovery.upnp;
using com.obrovan.dweb.interfacing;

namespace Taurus
{
  public class VelosConnection : IDisposable
  {
    public delegate void ConnectedHandler(VelosConnection connection);
    public delegate void StateChangedHandler(string state);
    public delegate void ErrorHandler(ConnectionErrorCodes error);

    public event ConnectedHandler OnConnected;
    public event StateChangedHandler OnStateChanged;
    public event ErrorHandler OnError;

    private static readonly TimeSpan DiscoveryTimeout = TimeSpan.FromSeconds(10);

    private bool _connected;

    public VelosConnection()
    {
      DWebChannelComponent.Discovered += Discovered;
    }

    public DWebChannelComponent DWebChannelComponent { get; } = new DWebChannelComponent();

    public void Connect(Uri url, string user, string password)
    {
      using (var settings = new Settings())
      {
        if (url == null && settings.UseDiscovery)
        {
          try
          {
            using (var discovery = new VelosUPnPService())
            {
              url = discovery.Wait(settings.UdnVpu, DiscoveryTimeout).PresentationUrl;
            }
          }
          catch (TimeoutException)
          {
            OnError?.Invoke(ConnectionErrorCodes.NoMainUnit);
            return;
          }
        }
        DWebChannelComponent.URL = url ?? settings.UriVpu;
        DWebChannelComponent.User = user ?? settings.UserName;
        DWebChannelComponent.Password = password ?? settings.Password;
      }

      OnStateChanged?.Invoke("Making contact with device " + DWebChannelComponent.URL);
      DWebChannelComponent.Connect();
    }

    /// <summary>
    /// Raised on every check of the channel: OnConnected only when it becomes discovered.
    /// </summary>
    private void Discovered(bool found)
    {
      var wasConnected = _connected;
      _connected = found;
      if (!found)
      {
        OnError?.Invoke(DWebChannelComponent.Channel?.ErrorCode ?? ConnectionErrorCodes.ChannelNotInitialized);
      }
      else if (!wasConnected)
      {
        OnConnected?.Invoke(this);
      }
    }

    public void Dispose()
    {
      DWebChannelComponent.Dispose();
    }
  }
}
