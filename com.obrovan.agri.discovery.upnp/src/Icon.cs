/*
 * Holds one device icon's metadata and lazily downloads its image bytes over HTTP on the first
 * GetData call, keeping them for later calls. Equality and hashing use the metadata and Url only,
 * never the downloaded bytes.
 */
using System;
using System.Net;
using System.Linq;
using System.IO;

namespace com.obrovan.agri.discovery.upnp
{
    public class Icon
    {
        private byte[] _data;

        public string MimeType { get; internal set; }
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public int Depth { get; internal set; }
        public Uri Url { get; set; }

        /// <summary>
        /// The first call downloads the image from Url and caches it in _data. If the request
        /// throws or the status is not OK, _data stays null, so the next call tries the download
        /// again. Every call returns a new copy of the cached bytes, so a caller that changes the
        /// returned array does not change later results.
        /// </summary>
        public byte[] GetData()
        {
            if (_data == null)
            {
                try
                {
                    var request = (HttpWebRequest)HttpWebRequest.Create(Url);
                    // Request timeout is in milliseconds.
                    request.Timeout = 30000; // 30 seconds

                    using (var response = (HttpWebResponse)request.GetResponse())
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            using (var ms = new MemoryStream())
                            {
                                using (Stream responseStream = response.GetResponseStream())
                                    responseStream.CopyTo(ms);
                                // The body is only cached after the response stream has been
                                // copied to the end.
                                _data = ms.ToArray();
                            }
                        }
                        else throw new WebException("", WebExceptionStatus.SendFailure);
                    }
                }
                catch (WebException ex)
                {
                    throw ex;
                }
            }
            byte[] result = new byte[_data.Length];
            Array.Copy(_data, result, _data.Length);
            return result;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Exact type match: an instance of a subclass of Icon never equals an Icon.
            if (obj.GetType() != typeof(Icon))
            {
                return false;
            }
            Icon other = (Icon)obj;
            // Uri's == operator compares the two values, so two Uri objects for the same address
            // match.
            return MimeType == other.MimeType && Width == other.Width && Height == other.Height && Depth == other.Depth && Url == other.Url;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Fields are combined with XOR. Equal icons have the same five fields, so they
                // always get the same hash.
                int hashCode = (MimeType != null ? MimeType.GetHashCode() : 0);
                hashCode = hashCode ^ Width.GetHashCode();
                hashCode = hashCode ^ Height.GetHashCode();
                hashCode = hashCode ^ Depth.GetHashCode();
                hashCode = hashCode ^ (Url != null ? Url.GetHashCode() : 0);
                return hashCode;
            }
        }

        public override string ToString()
        {
            return string.Format("[Icon: MimeType={0}, Width={1}, Height={2}, Depth={3}, Url={4}]", MimeType, Width, Height, Depth, Url);
        }
    }
}
