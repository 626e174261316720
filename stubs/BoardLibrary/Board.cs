// Stand-in for the board library: one simulated board is one sub-folder of the folder named by the
// FEZCONFIG_BOARDS environment variable. Its state lives in plain files (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine
{
    internal class Board
    {
        public readonly string Folder;

        public Board(string folder)
        {
            Folder = folder;
        }

        public static string Root
        {
            get { return Environment.GetEnvironmentVariable("FEZCONFIG_BOARDS") ?? "boards"; }
        }

        public static List<Board> All()
        {
            if (!Directory.Exists(Root)) return new List<Board>();
            return Directory.GetDirectories(Root).OrderBy(d => d, StringComparer.Ordinal)
                .Where(d => File.Exists(Path.Combine(d, "base"))).Select(d => new Board(d)).ToList();
        }

        public bool Exists
        {
            get { return Directory.Exists(Folder); }
        }

        public string Read(string name, string fallback)
        {
            string path = Path.Combine(Folder, name);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : fallback;
        }

        public void Write(string name, string text)
        {
            File.WriteAllText(Path.Combine(Folder, name), text + "\n");
        }

        public string BaseName { get { return Read("base", ""); } }

        /// <summary>"USB" or a serial port name such as "COM3".</summary>
        public string Transport { get { return Read("transport", "USB"); } }

        public string UsbName
        {
            get
            {
                byte[] data = ReadConfig(MFUsbConfiguration.ConfigName);
                return data == null ? "" : Encoding.ASCII.GetString(data).TrimEnd('\0');
            }
        }

        /// <summary>USB boards are listed as "base_USBname", serial ones by their port.</summary>
        public string ListedName
        {
            get { return Transport == "USB" ? BaseName + "_" + UsbName : Transport; }
        }

        public bool InTinyBooter
        {
            get { return Read("mode", "TinyCLR") == "TinyBooter"; }
            set { Write("mode", value ? "TinyBooter" : "TinyCLR"); }
        }

        public byte[] ReadConfig(string name)
        {
            string text = Read(Path.Combine("config", name), null);
            return text == null ? null : FromHex(text);
        }

        public void WriteConfig(string name, byte[] data)
        {
            Directory.CreateDirectory(Path.Combine(Folder, "config"));
            Write(Path.Combine("config", name), ToHex(data));
        }

        /// <summary>Flash contents: one file per stored block, named by its start address.</summary>
        public SortedDictionary<uint, byte[]> Blocks()
        {
            var blocks = new SortedDictionary<uint, byte[]>();
            string dir = Path.Combine(Folder, "flash");
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir, "*.hex"))
                {
                    blocks[Convert.ToUInt32(Path.GetFileNameWithoutExtension(file), 16)] = FromHex(File.ReadAllText(file));
                }
            }
            return blocks;
        }

        public void StoreBlock(uint address, byte[] data)
        {
            Directory.CreateDirectory(Path.Combine(Folder, "flash"));
            Write(Path.Combine("flash", address.ToString("X8") + ".hex"), ToHex(data));
        }

        public void RemoveBlock(uint address)
        {
            File.Delete(Path.Combine(Folder, "flash", address.ToString("X8") + ".hex"));
        }

        /// <summary>The "sectors" file: one "address size flags" line per sector, in hex.</summary>
        public List<uint[]> Sectors()
        {
            var sectors = new List<uint[]>();
            foreach (string line in Read("sectors", "").Split('\n'))
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 3)
                {
                    sectors.Add(parts.Select(p => Convert.ToUInt32(p, 16)).ToArray());
                }
            }
            return sectors;
        }

        /// <summary>True when the address lies in a sector whose usage is Deployment.</summary>
        public bool IsDeploymentAddress(uint address)
        {
            return Sectors().Any(s => (s[2] & 0xF0) == 0x50 && address >= s[0] && address < s[0] + s[1]);
        }

        public static string ToHex(byte[] data)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sb.Append(data[i].ToString("X2"));
                sb.Append((i % 32) == 31 ? '\n' : ' ');
            }
            return sb.ToString().Trim();
        }

        public static byte[] FromHex(string text)
        {
            string digits = new string(text.Where(Uri.IsHexDigit).ToArray());
            byte[] data = new byte[digits.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(digits.Substring(i * 2, 2), 16);
            }
            return data;
        }
    }
}
