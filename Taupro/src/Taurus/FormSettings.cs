/*
 * The settings dialog the form's settings link opens: the unit to connect to (a discovered one or a
 * URL), the user and the password, loaded from Settings and saved back on OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.obrovan.agri.discovery.upnp;

namespace Taurus
{
  public class FormSettings : Form
  {
    private readonly VelosDeviceDiscoveryControl _discovery = new VelosDeviceDiscoveryControl { Location = new Point(8, 8), Size = new Size(365, 113) };

    public FormSettings()
    {
      Text = "Settings";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(381, 160);

      var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(212, 128), Size = new Size(75, 23) };
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(296, 128), Size = new Size(75, 23) };
      ok.Click += (sender, e) => Save();
      AcceptButton = ok;
      CancelButton = cancel;
      Controls.AddRange(new Control[] { _discovery, ok, cancel });
      // Disposing the control stops its discovery once the dialog is closed.
      FormClosed += (sender, e) => _discovery.Dispose();

      using (var settings = new Settings())
      {
        _discovery.UseDiscovery = settings.UseDiscovery;
        _discovery.Udn = settings.UdnVpu;
        _discovery.FriendlyNameUpnP = settings.FriendlyNameUpnP;
        _discovery.Url = settings.UriVpu.ToString();
        _discovery.UserName = settings.UserName;
        _discovery.Password = settings.Password;
      }
    }

    private void Save()
    {
      using (var settings = new Settings())
      {
        settings.UseDiscovery = _discovery.UseDiscovery;
        settings.UdnVpu = _discovery.Udn;
        settings.FriendlyNameUpnP = _discovery.FriendlyNameUpnP;
        settings.UriVpu = new Uri(_discovery.Url);
        settings.UserName = _discovery.UserName;
        settings.Password = _discovery.Password;
      }
    }
  }
}
