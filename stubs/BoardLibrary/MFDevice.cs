// Stand-in for the board library's device access: enumerates the simulated boards and does each
// command on the board's files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.NetMicroFramework.Tools;

namespace Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine
{
    public enum TransportType
    {
        USB,
        Serial
    }

    public enum PingConnectionType
    {
        TinyCLR,
        TinyBooter
    }

    public enum EraseOptions
    {
        Deployment
    }

    public class MFPortDefinition
    {
        internal Board board;
        public string Name { get; internal set; }
        /// <summary>The USB name for USB boards, the port for serial ones.</summary>
        public string Port { get; internal set; }
    }

    public class DebugOutputEventArgs : EventArgs
    {
        public DebugOutputEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    public class OemMonitorInfo
    {
        public Version Version { get; internal set; }
    }

    public class MFDeploy
    {
        public event EventHandler<EventArgs> OnDeviceListUpdate;

        public IList<MFPortDefinition> EnumPorts(params TransportType[] types)
        {
            var ports = new List<MFPortDefinition>();
            foreach (Board board in Board.All())
            {
                bool usb = board.Transport == "USB";
                if (types.Contains(usb ? TransportType.USB : TransportType.Serial))
                {
                    ports.Add(new MFPortDefinition { board = board, Name = board.ListedName, Port = usb ? board.UsbName : board.Transport });
                }
            }
            return ports;
        }

        public MFDevice Connect(MFPortDefinition port)
        {
            if (port == null || !port.board.Exists) throw new IOException("Device not found: " + (port == null ? "" : port.Name));
            return new MFDevice(port.board);
        }
    }

    public class MFDevice : IDisposable
    {
        internal readonly Board board;
        private Microsoft.SPOT.Debugger.Engine engine;
        private bool disposed;
        private EventHandler<DebugOutputEventArgs> debugText;
        private Thread debugThread;

        public delegate void OnProgressHandler(long value, long total, string status);

        public event OnProgressHandler OnProgress;

        internal MFDevice(Board board)
        {
            this.board = board;
        }

        /// <summary>Streams the board's debug.txt, and whatever is appended to it, to the subscribers.</summary>
        public event EventHandler<DebugOutputEventArgs> OnDebugText
        {
            add
            {
                debugText += value;
                if (debugThread == null)
                {
                    debugThread = new Thread(StreamDebugText) { IsBackground = true };
                    debugThread.Start();
                }
            }
            remove { debugText -= value; }
        }

        private void StreamDebugText()
        {
            long position = 0;
            string path = Path.Combine(board.Folder, "debug.txt");
            while (!disposed && debugText != null)
            {
                if (File.Exists(path) && new FileInfo(path).Length > position)
                {
                    string text = File.ReadAllText(path);
                    foreach (string line in text.Substring((int)position).Split('\n'))
                    {
                        if (line.Length > 0 && debugText != null) debugText(this, new DebugOutputEventArgs(line + "\n"));
                        Thread.Sleep(100);
                    }
                    position = text.Length;
                }
                Thread.Sleep(200);
            }
            debugThread = null;
        }

        public bool IsConnected
        {
            get { return !disposed && board.Exists; }
        }

        public Microsoft.SPOT.Debugger.Engine GetEngine()
        {
            if (engine == null) engine = new Microsoft.SPOT.Debugger.Engine(board);
            return engine;
        }

        public void SetEngine(Microsoft.SPOT.Debugger.Engine engine)
        {
            this.engine = engine;
        }

        private void CheckConnected()
        {
            if (!IsConnected) throw new IOException("Device is not connected.");
        }

        public PingConnectionType Ping()
        {
            CheckConnected();
            return board.InTinyBooter ? PingConnectionType.TinyBooter : PingConnectionType.TinyCLR;
        }

        public bool ConnectToTinyBooter()
        {
            CheckConnected();
            board.InTinyBooter = true;
            return true;
        }

        /// <summary>
        /// coldBoot is ignored and both kinds only clear the loader flag, whereas the board library
        /// tells a full reboot from a CLR restart.
        /// </summary>
        public void Reboot(bool coldBoot)
        {
            CheckConnected();
            board.InTinyBooter = false;
        }

        /// <summary>
        /// Nothing runs and the board only leaves the loader, whereas the board library has the
        /// device execute the code at entryPoint.
        /// </summary>
        public bool Execute(uint entryPoint)
        {
            CheckConnected();
            board.InTinyBooter = false;
            return true;
        }

        public interface IMFDeviceInfo
        {
            Version SolutionBuildVersion { get; }
        }

        private class DeviceInfo : IMFDeviceInfo
        {
            public Version SolutionBuildVersion { get; set; }
        }

        /// <summary>The firmware version is reported only while TinyCLR runs.</summary>
        public IMFDeviceInfo MFDeviceInfo
        {
            get
            {
                CheckConnected();
                return new DeviceInfo { SolutionBuildVersion = board.InTinyBooter ? null : new Version(board.Read("firmware", "0.0")) };
            }
        }

        /// <summary>The loader answers only in TinyBooter mode.</summary>
        public OemMonitorInfo GetOemMonitorInfo()
        {
            CheckConnected();
            return board.InTinyBooter ? new OemMonitorInfo { Version = new Version(board.Read("loader", "0.0")) } : null;
        }

        private void Progress(long value, long total, string status)
        {
            if (OnProgress != null) OnProgress(value, total, status);
        }

        public bool Erase(EraseOptions options)
        {
            CheckConnected();
            var blocks = board.Blocks().Keys.Where(board.IsDeploymentAddress).ToList();
            for (int i = 0; i < blocks.Count; i++)
            {
                board.RemoveBlock(blocks[i]);
                Progress(i + 1, blocks.Count, "Erasing sector 0x" + blocks[i].ToString("x08"));
            }
            return true;
        }

        /// <summary>
        /// Writes the blocks of an SREC file into the board's flash. An S0 header of "TinyCLR x.y.z.w"
        /// or "TinyBooter x.y.z.w" also sets the board's firmware or loader version.
        /// </summary>
        public bool Deploy(string file, string signatureFile, ref uint entryPoint)
        {
            CheckConnected();
            if (!File.Exists(file)) return false;
            ArrayList blocks = new ArrayList();
            string header;
            entryPoint = SRecordFile.Parse(file, blocks, null, out header);
            long total = blocks.Cast<SRecordFile.Block>().Sum(b => (long)b.data.Length), done = 0;
            foreach (SRecordFile.Block block in blocks)
            {
                board.StoreBlock(block.address, block.data);
                done += block.data.Length;
                Progress(done, total, "Deploying " + Path.GetFileName(file) + " at 0x" + block.address.ToString("x08"));
            }
            string[] words = (header ?? "").Split(' ');
            if (words.Length == 2 && words[0] == "TinyCLR") board.Write("firmware", words[1]);
            if (words.Length == 2 && words[0] == "TinyBooter") board.Write("loader", words[1]);
            return true;
        }

        /// <summary>
        /// Only marks the device unusable, whereas the board library also releases its connection
        /// to the device.
        /// </summary>
        public void Dispose()
        {
            disposed = true;
        }
    }
}
