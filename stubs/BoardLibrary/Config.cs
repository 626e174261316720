// Stand-in for the board library's configuration blocks: each block is stored on the simulated
// board by name, as bytes (config/<NAME>, hex text).
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine
{
    /// <summary>Header at the start of every configuration block.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct HAL_CONFIG_BLOCK
    {
        public uint Signature;
        public uint HeaderCRC;
        public uint DataCRC;
        public uint Size;
        public fixed byte DriverName[64];
    }

    public interface IHAL_CONFIG_BASE
    {
        HAL_CONFIG_BLOCK ConfigHeader { get; set; }
        int Size { get; }
    }

    public class MFConfigHelper
    {
        private readonly MFDevice device;

        public MFConfigHelper(MFDevice dev)
        {
            device = dev;
        }

        /// <summary>
        /// A plain property with no effect in this stub, whereas in the board library it keeps the
        /// device connection open between configuration calls.
        /// </summary>
        public bool MaintainConnection { get; set; }

        public byte[] FindConfig(string name)
        {
            if (!device.IsConnected) throw new IOException("Device is not connected.");
            return device.board.ReadConfig(name);
        }

        /// <summary>Marshals the block, with its header's size and name set, and stores it.</summary>
        public unsafe void WriteConfig(string name, IHAL_CONFIG_BASE cfg)
        {
            if (!device.IsConnected) throw new IOException("Device is not connected.");
            HAL_CONFIG_BLOCK header = cfg.ConfigHeader;
            header.Size = (uint)(cfg.Size - Marshal.SizeOf(typeof(HAL_CONFIG_BLOCK)));
            byte[] ascii = Encoding.ASCII.GetBytes(name);
            for (int i = 0; i < 64; i++) header.DriverName[i] = i < ascii.Length ? ascii[i] : (byte)0;
            cfg.ConfigHeader = header;

            byte[] data = new byte[cfg.Size];
            IntPtr ptr = Marshal.AllocHGlobal(data.Length);
            try
            {
                Marshal.StructureToPtr(cfg, ptr, false);
                Marshal.Copy(ptr, data, 0, data.Length);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            device.board.WriteConfig(name, data);
        }

        public static object UnmarshalData(byte[] data, Type type)
        {
            int size = Math.Max(data.Length, Marshal.SizeOf(type));
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(new byte[size], 0, ptr, size);
                Marshal.Copy(data, 0, ptr, data.Length);
                return Marshal.PtrToStructure(ptr, type);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }
    }

    /// <summary>The name a USB board is listed under, stored as the USB_NAME_CONFIG block.</summary>
    public class MFUsbConfiguration
    {
        internal const string ConfigName = "USB_NAME_CONFIG";
        private readonly MFDevice device;

        public MFUsbConfiguration(MFDevice dev)
        {
            device = dev;
        }

        public string Name { get; set; }

        public void Load()
        {
            byte[] data = new MFConfigHelper(device).FindConfig(ConfigName);
            Name = data == null ? "" : Encoding.ASCII.GetString(data).TrimEnd('\0');
        }

        public void Save()
        {
            if (!device.IsConnected) throw new IOException("Device is not connected.");
            device.board.WriteConfig(ConfigName, Encoding.ASCII.GetBytes(Name ?? ""));
        }
    }

    /// <summary>
    /// The board's network settings, stored as the NETWORK block: flags (bit 0 DHCP), IP address,
    /// subnet mask, gateway, primary and secondary DNS (4 bytes each), MAC length, MAC bytes.
    /// </summary>
    public class MFNetworkConfiguration
    {
        private const string ConfigName = "NETWORK";
        private readonly MFDevice device;

        public MFNetworkConfiguration(MFDevice dev)
        {
            device = dev;
        }

        public bool EnableDhcp { get; set; }
        public IPAddress IpAddress { get; set; }
        public IPAddress SubNetMask { get; set; }
        public IPAddress Gateway { get; set; }
        public IPAddress PrimaryDns { get; set; }
        public IPAddress SecondaryDns { get; set; }
        public byte[] MacAddress { get; set; }

        public void Load()
        {
            byte[] data = new MFConfigHelper(device).FindConfig(ConfigName) ?? new byte[25];
            Func<int, IPAddress> ip = at => new IPAddress(new[] { data[at], data[at + 1], data[at + 2], data[at + 3] });
            EnableDhcp = (data[0] & 1) != 0;
            IpAddress = ip(4);
            SubNetMask = ip(8);
            Gateway = ip(12);
            PrimaryDns = ip(16);
            SecondaryDns = ip(20);
            MacAddress = new byte[data[24]];
            Array.Copy(data, 25, MacAddress, 0, MacAddress.Length);
        }

        public void Save()
        {
            var data = new MemoryStream();
            data.Write(new byte[] { (byte)(EnableDhcp ? 1 : 0), 0, 0, 0 }, 0, 4);
            foreach (IPAddress ip in new[] { IpAddress, SubNetMask, Gateway, PrimaryDns, SecondaryDns })
            {
                data.Write((ip ?? IPAddress.Any).GetAddressBytes(), 0, 4);
            }
            byte[] mac = MacAddress ?? new byte[0];
            data.WriteByte((byte)mac.Length);
            data.Write(mac, 0, mac.Length);
            if (!device.IsConnected) throw new IOException("Device is not connected.");
            device.board.WriteConfig(ConfigName, data.ToArray());
        }
    }

    public class KeyPair
    {
        public byte[] PrivateKey;
        public byte[] PublicKey;
    }

    public class MFKeyConfig
    {
        /// <summary>A new 1024-bit RSA pair: private exponent, and modulus followed by public exponent.</summary>
        public KeyPair CreateKeyPair()
        {
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                RSAParameters p = rsa.ExportParameters(true);
                byte[] pub = new byte[p.Modulus.Length + p.Exponent.Length];
                p.Modulus.CopyTo(pub, 0);
                p.Exponent.CopyTo(pub, p.Modulus.Length);
                return new KeyPair { PrivateKey = p.D, PublicKey = pub };
            }
        }
    }
}
