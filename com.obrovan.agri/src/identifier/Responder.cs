/*
 * Stores a responder number as bytes, each byte packing two decimal digits as hex nibbles, and
 * turns it back into a digit string with leading zeros removed. Strings go through setResponder,
 * which keeps the last 15 characters, pads to an even length and rejects non-digits. ToString,
 * Value and Equals all use byteArrayToHexString. A null byte array means no number is set: IsValid
 * is false and the string form is empty.
 */
using System;
using com.obrovan.agri.Serializer.Identifier;
using com.obrovan.dweb.io;
using Newtonsoft.Json;

namespace com.obrovan.agri.identifier
{
    [Serializable]
    [JsonConverter(typeof(ResponderConverter))]
    public class Responder : AbstractServerDataObject
    {
        /// <summary>
        /// Null until a value is set. When set from a string, it holds one byte per two digits, so
        /// it has at most 8 bytes after the 15-digit cut.
        /// </summary>
        private byte[] m_responderNr;

        public Responder()
        {
        }

        /// <summary>
        /// A lone "0" is widened to fifteen zeros, which gives 8 zero bytes. Convert.ToInt32 runs
        /// only for one-character input and throws FormatException if that character is not a
        /// digit. A null string throws on Length.
        /// </summary>
        public Responder(String ResponderAsString)
        {
            if (ResponderAsString.Length == 1 && Convert.ToInt32(ResponderAsString) == 0)
            {
                setResponder("000000000000000");
            }
            else
            {
                setResponder(ResponderAsString);
            }
        }

        /// <summary>
        /// Stores the caller's array reference without copying it, so later changes to that array
        /// show through in this Responder.
        /// </summary>
        public Responder(byte[] ArrayResponder)
        {
            ResponderNumber = ArrayResponder;
        }

        /// <summary>
        /// Reading gives the digit string with leading zeros stripped. Writing validates and packs
        /// like the string constructor, except for its "0" case: "0" here becomes the single byte
        /// 0x00 rather than 8 bytes.
        /// </summary>
        public string Value
        {
            get { return getResponder(); }
            set { setResponder(value); }
        }


        public byte[] ResponderNumber
        {
            get => m_responderNr;
            set => m_responderNr = value;
        }

        /// <summary>
        /// Checks only that the array is not null; it does not look at the contents.
        /// </summary>
        public bool IsValid
        {
            get { return m_responderNr != null; }
        }

        /// <summary>
        /// Returns the same text as Value, which is an empty string when no number is set.
        /// </summary>
        public override String ToString()
        {
            return getResponder();
        }

        [Obsolete("Please use ToString()")]
        public String toString()
        {
            return ToString();
        }

        public byte[] GetResponderNumber(int NoOfDigits)
        {
            return null;
        }

        /// <summary>
        /// Sets fifteen zeros, which makes 8 zero bytes. ToString then gives "0", and IsValid stays
        /// true.
        /// </summary>
        public void Clear()
        {
            setResponder("000000000000000");
        }

        private String getResponder()
        {
            if (m_responderNr != null)
                return byteArrayToHexString(m_responderNr);
            return "";
        }

        private void setResponder(String strNewResponder)
        {
            var sValidating = strNewResponder;
            // Example: an 18-digit input keeps its last 15 digits, then a leading "0" is added to
            // reach 16 characters, which gives 8 bytes.
            if (sValidating.Length > 15)
                sValidating = sValidating.Substring(sValidating.Length - 15);
            if (sValidating.Length%2 != 0)
                sValidating = "0" + sValidating;

            // The digit check scans the untrimmed input, so a non-digit anywhere, even in the
            // dropped prefix, throws. The old array is replaced only after this check passes.
            for (var i = 0; i < strNewResponder.Length; i++)
                if (!Char.IsDigit(strNewResponder, i))
                    throw new Exception("Responder number is not valid");

            var nArraylenth = sValidating.Length/2;
            m_responderNr = new byte[nArraylenth];
            // Each digit pair is parsed as hex, so "45" becomes byte 0x45 (69), with one decimal
            // digit in each nibble.
            for (var i = 0; i < nArraylenth; i++)
                m_responderNr[i] = (byte) int.Parse(sValidating.Substring(i*2, 2),
                    System.Globalization.NumberStyles.AllowHexSpecifier);
        }

        /// <summary>
        /// Turns each nibble into an ASCII character by OR-ing it with 0x30; nibbles 10 to 15 would
        /// land above '9' (57), so they are moved up 7 to 'A' through 'F'. Nibbles are skipped
        /// until the first non-zero one, so {0x00, 0x45} gives "45".
        /// </summary>
        private String byteArrayToHexString(byte[] array)
        {
            var sbuf = "";
            var zeroFlag = false;
            for (var i = 0; i < array.Length; ++i)
            {
                // The high nibble comes first: 0x45 gives 0x34 ('4') here and 0x35 ('5') in the
                // low-nibble step below.
                var tmp = (array[i] >> 4 & 0x0f) | 0x30;
                if (tmp > 57)
                    tmp += 7;
                if (!zeroFlag && tmp != '0')
                    zeroFlag = true;
                if (zeroFlag)
                    sbuf += new String((char) tmp, 1);

                tmp = (array[i] & 0x0f) | 0x30;
                if (tmp > 57)
                    tmp += 7;
                if (!zeroFlag && tmp != '0')
                    zeroFlag = true;
                if (zeroFlag)
                    sbuf += new String((char) tmp, 1);
            }

            // Output is empty only when the array was empty or every nibble was zero, and then it
            // becomes "0".
            if (sbuf.ToString().Length == 0)
                sbuf += new String('0', 1);

            return sbuf.ToString().Trim();
        }

        /// <summary>
        /// Compares the zero-stripped strings, so {0x00, 0x45} equals {0x45}. Two responders with
        /// null arrays both give "" and count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            if (obj is Responder)
            {
                var that = (Responder) obj;
                return Value.Equals(that.Value);
            }

            return false;
        }

        /// <summary>
        /// Sums the byte values, so arrays that differ only by leading zero bytes hash alike, which
        /// agrees with Equals. Different numbers can still collide, for example {0x01, 0x02} and
        /// {0x02, 0x01}.
        /// </summary>
        public override int GetHashCode()
        {
            var hashcode = 0;
            if (m_responderNr == null)
                return hashcode;
            foreach (var o in m_responderNr)
            {
                hashcode += o;
            }

            return hashcode;
        }
    }
}
