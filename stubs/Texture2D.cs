// Stand-in for the Unity engine's Texture2D (UnityEngine), written for this project's calls.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    // Holds PNG bytes, not pixels: the size comes from the PNG header.
    public class Texture2D : Texture
    {
        private static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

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
            if (data.Length < 24 || !data.AsSpan(0, 8).SequenceEqual(PngSignature) || Encoding.ASCII.GetString(data, 12, 4) != "IHDR")
                return false;
            width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
            height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
            png = (byte[])data.Clone();
            return true;
        }

        // The loaded PNG, or a transparent one of the texture's size.
        public byte[] EncodeToPNG()
        {
            return png != null ? (byte[])png.Clone() : BlankPng(width, height);
        }

        // A transparent RGBA PNG of w x h pixels.
        private static byte[] BlankPng(int w, int h)
        {
            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, w);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), h);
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
            BinaryPrimitives.WriteInt32BigEndian(chunk, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
            Buffer.BlockCopy(data, 0, chunk, 8, data.Length);
            // The CRC covers the type and the data.
            BinaryPrimitives.WriteUInt32BigEndian(chunk.AsSpan(8 + data.Length), Crc32(chunk, 4, 4 + data.Length));
            stream.Write(chunk, 0, chunk.Length);
        }

        private static uint Crc32(byte[] data, int offset, int count)
        {
            uint crc = 0xFFFFFFFFu;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= data[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return ~crc;
        }
    }
}
