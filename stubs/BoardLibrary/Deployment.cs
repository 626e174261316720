// Stand-in for the board library's SREC (HEX) file handling and application read-back.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;

namespace Microsoft.NetMicroFramework.Tools
{
    public class SRecordFile
    {
        public class Block
        {
            public uint address;
            public byte[] data;
        }

        public static uint Parse(string file, ArrayList blocks, ArrayList signatures)
        {
            string header;
            return Parse(file, blocks, signatures, out header);
        }

        /// <summary>
        /// Reads S1/S2/S3 data records into blocks, joining records that follow each other, and
        /// returns the S7/S8/S9 entry point. The S0 record's text is returned in header.
        /// </summary>
        internal static uint Parse(string file, ArrayList blocks, ArrayList signatures, out string header)
        {
            uint entry = 0, next = 0;
            header = null;
            MemoryStream current = null;
            Block block = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length < 4 || line[0] != 'S') continue;
                int type = line[1] - '0';
                byte[] rec = Enumerable.Range(0, (line.Length - 2) / 2).Select(i => Convert.ToByte(line.Substring(2 + i * 2, 2), 16)).ToArray();
                if (rec.Length != rec[0] + 1 || (byte)~rec.Take(rec.Length - 1).Sum(b => b) != rec[rec.Length - 1])
                    throw new FormatException("Bad S-record: " + line);
                int addrLen = new[] { 2, 2, 3, 4, 0, 2, 0, 4, 3, 2 }[type];
                uint address = 0;
                for (int i = 1; i <= addrLen; i++) address = (address << 8) | rec[i];
                byte[] data = rec.Skip(1 + addrLen).Take(rec.Length - 2 - addrLen).ToArray();
                if (type == 0)
                {
                    header = Encoding.ASCII.GetString(data).TrimEnd('\0');
                }
                else if (type >= 1 && type <= 3)
                {
                    if (block == null || address != next)
                    {
                        if (block != null) block.data = current.ToArray();
                        block = new Block { address = address };
                        current = new MemoryStream();
                        blocks.Add(block);
                    }
                    current.Write(data, 0, data.Length);
                    next = address + (uint)data.Length;
                }
                else if (type >= 7)
                {
                    entry = address;
                }
            }
            if (block != null) block.data = current.ToArray();
            return entry;
        }

        /// <summary>SREC text of the blocks: S3 records of 16 bytes and an S7 end record.</summary>
        internal static string Write(string header, Block[] blocks, uint entry)
        {
            var sb = new StringBuilder();
            Action<int, uint, byte[]> record = (type, address, data) =>
            {
                int addrLen = type == 0 ? 2 : 4;
                var rec = new MemoryStream();
                rec.WriteByte((byte)(addrLen + data.Length + 1));
                for (int i = addrLen - 1; i >= 0; i--) rec.WriteByte((byte)(address >> (i * 8)));
                rec.Write(data, 0, data.Length);
                byte[] bytes = rec.ToArray();
                sb.Append("S" + type + string.Concat(bytes.Select(b => b.ToString("X2"))) + ((byte)~bytes.Sum(b => b)).ToString("X2") + "\r\n");
            };
            record(0, 0, Encoding.ASCII.GetBytes(header));
            foreach (Block block in blocks)
            {
                for (int at = 0; at < block.data.Length; at += 16)
                {
                    record(3, block.address + (uint)at, block.data.Skip(at).Take(16).ToArray());
                }
            }
            record(7, entry, new byte[0]);
            return sb.ToString();
        }
    }
}

namespace Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine
{
    /// <summary>Reads back the application deployed on a board.</summary>
    public class MFApplicationDeployment
    {
        private readonly MFDevice device;

        public MFApplicationDeployment(MFDevice dev)
        {
            device = dev;
        }

        public class MFApplicationDeploymentData
        {
            public byte[] HexData;
            public byte[] BinaryData;
        }

        /// <summary>The blocks in the board's Deployment sectors, as SREC text and as raw bytes.</summary>
        public MFApplicationDeploymentData CreateDeploymentData()
        {
            if (!device.IsConnected) throw new IOException("Device is not connected.");
            SRecordFile.Block[] blocks = device.board.Blocks().Where(b => device.board.IsDeploymentAddress(b.Key))
                .Select(b => new SRecordFile.Block { address = b.Key, data = b.Value }).ToArray();
            return new MFApplicationDeploymentData
            {
                HexData = Encoding.ASCII.GetBytes(SRecordFile.Write("Application", blocks, blocks.Length > 0 ? blocks[0].address : 0)),
                BinaryData = blocks.SelectMany(b => b.data).ToArray()
            };
        }
    }
}
