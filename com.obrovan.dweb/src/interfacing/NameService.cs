using System;

namespace com.obrovan.dweb.interfacing
{
	public class NameService
	{
		/// <summary>
		/// Text before the colon in the reply; cleared at the start of every Detect.
		/// </summary>
		private string m_strNameServer;
		/// <summary>
		/// Taken from the sender of the reply, not from its text.
		/// </summary>
		private System.Net.IPAddress m_ipNameServerAddress;
		/// <summary>
		/// The address of the adapter tried last, kept even when Detect fails.
		/// </summary>
		private System.Net.IPAddress m_ipAddressPC;
		private int m_iPort;

		public NameService()
		{
			m_strNameServer="";
			m_ipAddressPC=null;
		}

		public String Name 
		{
			get
			{
				return m_strNameServer;
			}
		}

		public System.Net.IPAddress Address 
		{
			get
			{
				return m_ipNameServerAddress;
			}
		}

		public System.Net.IPAddress IPAddress 
		{
			get
			{
				return m_ipAddressPC;
			}
		}

		/// <summary>
		/// Detect reads it as a filter and overwrites it with the port it finds on success.
		/// </summary>
		public int Port 
		{
			get
			{
				return m_iPort;
			}
			set
			{
				m_iPort=value;
			}
		}

		/// <summary>
		/// Detect VPUinfo from multicast address 225.0.0.1
		/// On success it will return the value true, and the right nameserver IP and port.
		/// </summary>
		/// <returns>TRUE when successfull, false when not succssfull</returns>
		public bool Detect() 
		{
			System.String VPUInfo;
			System.Text.Encoding AsciiEncoding = System.Text.Encoding.ASCII;
			System.String ComputerName = System.Net.Dns.GetHostName();

			m_strNameServer="";

			System.Net.NetworkInformation.NetworkInterface[] nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

			// Port 0 or 8999 sends the bare host name; any other value is appended, e.g. 9000
			// gives "host:9000".
			if (m_iPort != 0 && m_iPort != 8999)
			{
				ComputerName = ComputerName + ":" + System.Convert.ToString(m_iPort);
			}

			System.Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

			foreach (System.Net.NetworkInformation.NetworkInterface adapter in nics)
			{
				try
				{
					string subnetmask = "";
					string strGatewayAddress = "";
					// Major * 100 + Minor, e.g. version 2.5 gives "205".
					string strProgramVersion = System.Convert.ToString(version.Major * 100 + version.Minor);

					System.Net.NetworkInformation.IPInterfaceProperties IPProperties = adapter.GetIPProperties();
					System.Net.IPAddress IPAddressPC = null;
					System.Net.NetworkInformation.GatewayIPAddressInformationCollection gatewayAddressCollection = IPProperties.GatewayAddresses;

					// Only the first gateway is reported; the field is empty when there is none.
					if (gatewayAddressCollection.Count > 0)
					{
						strGatewayAddress = gatewayAddressCollection[0].Address.ToString();                
					}

					if (IPProperties.UnicastAddresses.Count > 0)
					{
						// The first IPv4 address wins, with its mask when one is known.
						foreach (System.Net.NetworkInformation.UnicastIPAddressInformation unicastaddress in IPProperties.UnicastAddresses)
						{
							if (unicastaddress.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
							{                            
								if (unicastaddress.IPv4Mask != null)
								{                                
									subnetmask = unicastaddress.IPv4Mask.ToString();
								}
								IPAddressPC = unicastaddress.Address;
								break;
							}                    
						}
					}

					// An adapter without IPv4 is skipped without opening sockets.
					if (IPAddressPC == null)
					{
						continue;
					}

					m_ipAddressPC = IPAddressPC;

					// s sends the request and sh waits for the answer.
					System.Net.Sockets.Socket s = new System.Net.Sockets.Socket(
						System.Net.Sockets.AddressFamily.InterNetwork,
						System.Net.Sockets.SocketType.Dgram,
						System.Net.Sockets.ProtocolType.Udp);

					System.Net.Sockets.Socket sh = new System.Net.Sockets.Socket(
						System.Net.Sockets.AddressFamily.InterNetwork,
						System.Net.Sockets.SocketType.Dgram,
						System.Net.Sockets.ProtocolType.Udp);

					System.Net.IPAddress Address = System.Net.IPAddress.Parse("225.0.0.1");

					System.Net.IPEndPoint iep1 = new System.Net.IPEndPoint(
						Address,
						1054);

					System.Net.Sockets.MulticastOption mcastOption;
					mcastOption = new System.Net.Sockets.MulticastOption(
						Address,
						IPAddressPC);

					System.Console.WriteLine("Multicast from: " + IPAddressPC.ToString());

					System.Net.IPEndPoint locIEPHost = new System.Net.IPEndPoint(
						IPAddressPC,
						1053);

					// ReceiveFrom replaces this by reference with the sender's endpoint, which
					// gives Address.
					System.Net.EndPoint locRmtEPHost = locIEPHost;

					System.Net.IPEndPoint locIEP1 = new System.Net.IPEndPoint(
						IPAddressPC,
						1054);

					VPUInfo = ComputerName + "|pcinfo|" +
						subnetmask + "|" +
						strGatewayAddress + "|" +
						strProgramVersion;
					System.Console.WriteLine("Multicast from: " + VPUInfo);
					byte[] buf = new byte[1024];
					char[] chr = VPUInfo.ToCharArray();
					// Byte 0 holds the text length, then one byte per char; SendTo sends buf[0] +
					// 1 bytes.
					buf[0] = (byte)(VPUInfo.Length);

					for (int i = 0; i < buf[0]; i++)
					{
						buf[i + 1] = (byte)(chr[i]);
					}

					// Binding to this adapter's address makes the request leave through it.
					s.Bind(locIEP1);
					s.SetSocketOption(
						System.Net.Sockets.SocketOptionLevel.IP,
						System.Net.Sockets.SocketOptionName.AddMembership,
						mcastOption);

					s.SendTo(buf, buf[0] + 1, System.Net.Sockets.SocketFlags.None, iep1);
					s.Close();
					
					sh.Bind(locIEPHost);
					sh.SetSocketOption(
						System.Net.Sockets.SocketOptionLevel.IP,
						System.Net.Sockets.SocketOptionName.AddMembership,
						mcastOption);
					// Polls up to 100 times, 10 ms apart, so about one second per adapter.
					for (int i = 0; i < 100; i++)
					{
						if (sh.Available != 0)
						{
							break;
						}
						System.Threading.Thread.Sleep(10);                
					}
					if (sh.Available != 0)
					{
						sh.ReceiveFrom(buf, System.Net.Sockets.SocketFlags.None, ref locRmtEPHost);
						VPUInfo = AsciiEncoding.GetString(buf, 1, buf[0]);
						sh.Close();

						// Only text before the first "|" is kept, e.g. "srv:8999|x" gives
						// "srv:8999".
						int i = VPUInfo.IndexOf("|");
						if (i>0)
							VPUInfo=VPUInfo.Substring(0, i);
				
						System.Console.WriteLine("nameserver: " + VPUInfo);

						// A reply without a colon after its first character makes this adapter
						// give up.
						i = VPUInfo.IndexOf(":");
						if (i > 0)
						{
							m_strNameServer = VPUInfo.Substring(0, i);
							int port = -1;
							try
							{
								// The text after the colon; if it is not a number, port stays -1,
								// which with Port 0 still returns success.
								port = System.Convert.ToInt32(VPUInfo.Substring(VPUInfo.IndexOf(":") + 1));
							} 
							catch (Exception)
							{
							}
							
							m_ipNameServerAddress = ((System.Net.IPEndPoint)locRmtEPHost).Address;

							System.Console.WriteLine("Port found: " + port + " : " + m_iPort);
							
							// Name and Address are already set here, so a rejected reply (Port
							// 9000, reply port 9001) leaves them changed while the next adapter is
							// tried.
							if (m_iPort == 0 || m_iPort == 8999 || m_iPort == port)
							{
								m_iPort = port;
								return true;
							}
						}
					}
					sh.Close();
					sh = null;
				}
				catch(Exception)
				{
					//ignore, just try better luck at the next network adapter
				}
			}
			
			// Reached when no adapter gave an accepted reply.
			return false;
		}
	}
}
