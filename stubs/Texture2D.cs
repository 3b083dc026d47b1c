// Stand-in for the Unity engine's Texture2D (UnityEngine), written for this project's calls.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    // Holds PNG bytes, not pixels: the size comes from the PNG header.
    public class Texture2D : Texture
    {
        private static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static uint[] crcTable;

        private byte[] png;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Takes a PNG: the texture gets its size and keeps its bytes. Anything else leaves the
        // texture as it was and gives false.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24)
                return false;
            for (int i = 0; i < PngSignature.Length; i++)
            {
                if (data[i] != PngSignature[i])
                    return false;
            }
            if (Encoding.ASCII.GetString(data, 12, 4) != "IHDR")
                return false;
            width = ReadBigEndian(data, 16);
            height = ReadBigEndian(data, 20);
            png = (byte[])data.Clone();
            return true;
        }

        // The loaded PNG, or a transparent one of the texture's size.
        public byte[] EncodeToPNG()
        {
            if (png != null)
                return (byte[])png.Clone();
            return BlankPng(width, height);
        }

        // A transparent RGBA PNG of w x h pixels.
        internal static byte[] BlankPng(int w, int h)
        {
            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)w);
            WriteBigEndian(header, 4, (uint)h);
            header[8] = 8;  // bits per channel
            header[9] = 6;  // RGBA
            // compression, filter and interlace stay 0

            // Each row is a filter byte (0) and 4 zero bytes a pixel.
            byte[] rows = new byte[(long)h * (1 + 4L * w)];
            MemoryStream compressed = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
                zlib.Write(rows, 0, rows.Length);

            MemoryStream file = new MemoryStream();
            file.Write(PngSignature, 0, PngSignature.Length);
            WriteChunk(file, "IHDR", header);
            WriteChunk(file, "IDAT", compressed.ToArray());
            WriteChunk(file, "IEND", new byte[0]);
            return file.ToArray();
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] chunk = new byte[12 + data.Length];
            WriteBigEndian(chunk, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
            Buffer.BlockCopy(data, 0, chunk, 8, data.Length);
            // The CRC covers the type and the data.
            WriteBigEndian(chunk, 8 + data.Length, Crc32(chunk, 4, 4 + data.Length));
            stream.Write(chunk, 0, chunk.Length);
        }

        private static uint Crc32(byte[] data, int offset, int count)
        {
            if (crcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                crcTable = table;
            }
            uint crc = 0xFFFFFFFFu;
            for (int i = offset; i < offset + count; i++)
                crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }

        private static int ReadBigEndian(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }

        private static void WriteBigEndian(byte[] data, int offset, uint value)
        {
            data[offset] = (byte)(value >> 24);
            data[offset + 1] = (byte)(value >> 16);
            data[offset + 2] = (byte)(value >> 8);
            data[offset + 3] = (byte)value;
        }
    }
}
