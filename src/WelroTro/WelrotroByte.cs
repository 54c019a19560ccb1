using System.Collections.Generic;
using System.Text;

namespace WelroTro
{
    /// <summary>
    /// Byte stream for binary messages: ints as 4 bytes big-endian, strings as their UTF-8 byte
    /// count followed by the bytes. Reads start at the beginning and follow the writes.
    /// </summary>
    public class WelrotroByte
    {
        private List<byte> bytes = new List<byte>();
        private int readIndex;

        public void WriteInt(int value)
        {
            bytes.Add((byte)(value >> 24));
            bytes.Add((byte)(value >> 16));
            bytes.Add((byte)(value >> 8));
            bytes.Add((byte)value);
        }

        public void WriteString(string value)
        {
            byte[] data = Encoding.UTF8.GetBytes(value);
            WriteInt(data.Length);
            bytes.AddRange(data);
        }

        public int ReadInt()
        {
            int value = (bytes[readIndex] << 24) | (bytes[readIndex + 1] << 16) | (bytes[readIndex + 2] << 8) | bytes[readIndex + 3];
            readIndex += 4;
            return value;
        }

        public string ReadString()
        {
            int length = ReadInt();
            string value = Encoding.UTF8.GetString(bytes.GetRange(readIndex, length).ToArray());
            readIndex += length;
            return value;
        }
    }
}
