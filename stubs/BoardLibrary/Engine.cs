// Stand-in for the board library's debugger engine and USB discovery, working on the simulated
// boards' files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;
using Microsoft.SPOT.Debugger.WireProtocol;

namespace Microsoft.SPOT.Debugger
{
    public class PortDefinition
    {
    }

    public enum ConnectionSource
    {
        TinyBooter,
        TinyCLR
    }

    public class Engine
    {
        private readonly Board board;

        public enum RebootOption
        {
            RebootClrOnly
        }

        /// <summary>
        /// The port is ignored and nothing is opened, unlike the board library, where the engine
        /// talks to the device over it; an engine built this way has no board, so every call that
        /// needs one throws IOException.
        /// </summary>
        public Engine(PortDefinition port)
        {
        }

        internal Engine(Board board)
        {
            this.board = board;
        }

        private Board Board
        {
            get
            {
                if (board == null || !board.Exists) throw new IOException("Device is not connected.");
                return board;
            }
        }

        /// <summary>
        /// Empty here, whereas the board library starts the engine's connection to the device.
        /// </summary>
        public void Start()
        {
        }

        public ConnectionSource ConnectionSource
        {
            get { return Board.InTinyBooter ? ConnectionSource.TinyBooter : ConnectionSource.TinyCLR; }
        }

        /// <summary>
        /// The option is ignored, so any reboot only leaves the loader, whereas in the board
        /// library RebootClrOnly restarts just the CLR.
        /// </summary>
        public void RebootDevice(RebootOption option)
        {
            Board.InTinyBooter = false;
        }

        /// <summary>Runs the code at the address, which leaves the loader.</summary>
        public bool ExecuteMemory(uint address)
        {
            Board.InTinyBooter = false;
            return true;
        }

        public Commands.Monitor_FlashSectorMap.Reply GetFlashSectorMap()
        {
            return new Commands.Monitor_FlashSectorMap.Reply
            {
                m_map = Board.Sectors().Select(s => new Commands.Monitor_FlashSectorMap.FlashSectorData { m_address = s[0], m_size = s[1], m_flags = s[2] }).ToArray()
            };
        }

        /// <summary>Read from the board's "capabilities" file of "name=value" lines.</summary>
        public CLRCapabilities Capabilities
        {
            get
            {
                var values = new Dictionary<string, string>();
                foreach (string line in Board.Read("capabilities", "").Split('\n'))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0) values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
                return new CLRCapabilities(values);
            }
        }
    }

    public class CLRCapabilities
    {
        public class HalSystemInfoProperties { public string halVersion, halVendorInfo; }
        public class ClrInfoProperties { public string clrVersion, clrVendorInfo, targetFrameworkVersion; }
        public class SolutionInfoProperties { public string solutionVersion, solutionVendorInfo; }
        public class SoftwareVersionProperties { public string BuildDate, CompilerVersion; }
        public class LCDCapabilities { public uint Width, Height, BitsPerPixel; }

        public HalSystemInfoProperties HalSystemInfo { get; private set; }
        public ClrInfoProperties ClrInfo { get; private set; }
        public SolutionInfoProperties SolutionReleaseInfo { get; private set; }
        public SoftwareVersionProperties SoftwareVersion { get; private set; }
        public LCDCapabilities LCD { get; private set; }

        internal CLRCapabilities(Dictionary<string, string> v)
        {
            Func<string, string> get = name => v.ContainsKey(name) ? v[name] : "";
            Func<string, uint> num = name => { uint n; uint.TryParse(get(name), out n); return n; };
            HalSystemInfo = new HalSystemInfoProperties { halVersion = get("halVersion"), halVendorInfo = get("halVendorInfo") };
            ClrInfo = new ClrInfoProperties { clrVersion = get("clrVersion"), clrVendorInfo = get("clrVendorInfo"), targetFrameworkVersion = get("targetFrameworkVersion") };
            SolutionReleaseInfo = new SolutionInfoProperties { solutionVersion = get("solutionVersion"), solutionVendorInfo = get("solutionVendorInfo") };
            SoftwareVersion = new SoftwareVersionProperties { BuildDate = get("BuildDate"), CompilerVersion = get("CompilerVersion") };
            LCD = new LCDCapabilities { Width = num("LCD.Width"), Height = num("LCD.Height"), BitsPerPixel = num("LCD.BitsPerPixel") };
        }
    }
}

namespace Microsoft.SPOT.Debugger.WireProtocol
{
    public class Commands
    {
        public class Monitor_FlashSectorMap
        {
            public struct FlashSectorData
            {
                public uint m_address;
                public uint m_size;
                public uint m_flags;
            }

            public class Reply
            {
                public FlashSectorData[] m_map;
            }
        }
    }
}

namespace Microsoft.SPOT
{
    /// <summary>Raises DeviceArrival or DeviceRemoval when a board folder appears or goes.</summary>
    public class UsbDeviceDiscovery
    {
        public enum DeviceChanged
        {
            DeviceArrival,
            DeviceRemoval
        }

        public delegate void DeviceChangedEventHandler(DeviceChanged change);

        public event DeviceChangedEventHandler OnDeviceChanged;

        public UsbDeviceDiscovery()
        {
            new Thread(Watch) { IsBackground = true }.Start();
        }

        private void Watch()
        {
            var known = new HashSet<string>(Board.All().Select(b => b.Folder));
            while (true)
            {
                Thread.Sleep(500);
                var now = new HashSet<string>(Board.All().Select(b => b.Folder));
                bool arrived = now.Except(known).Any(), removed = known.Except(now).Any();
                known = now;
                if (OnDeviceChanged == null) continue;
                if (removed) OnDeviceChanged(DeviceChanged.DeviceRemoval);
                if (arrived) OnDeviceChanged(DeviceChanged.DeviceArrival);
            }
        }
    }
}
