// Stand-in for FTDI's managed driver wrapper (FTD2XX_NET) together with the USB adapter behind
// it. The adapter is plugged in while the environment variable BJ254_STANDIN names an existing
// folder: every write lands in sent.txt there as a line of hex bytes, and the adapter answers the
// commands that libbj254 waits on (RF stop, user byte, version, IR recording from ir.bin).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK,
            FT_DEVICE_NOT_FOUND,
            FT_IO_ERROR
        }

        public enum FT_PURGE
        {
            FT_PURGE_RX = 1,
            FT_PURGE_TX = 2
        }

        private const int DEFAULT_VERSION = 21;
        // While recording, the adapter streams one IR sample per 2.5 microseconds.
        private const int SAMPLES_PER_MS = 400;

        // The adapter's memory outlives a handle: the user byte stays until the process ends.
        private static byte user;

        private readonly Queue<byte> rx = new Queue<byte>();
        private string folder;
        private bool samplesFollow;
        private byte[] irSamples;
        private int irPosition = -1;
        private DateTime irStart;

        public bool IsOpen { get; private set; }

        public FT_STATUS OpenByDescription(string description)
        {
            var path = Environment.GetEnvironmentVariable("BJ254_STANDIN");
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            folder = path;
            IsOpen = true;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            IsOpen = false;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Write(byte[] data, int size, ref uint written)
        {
            if (!Plugged())
                return FT_STATUS.FT_IO_ERROR;
            var bytes = data.Take(size).ToArray();
            lock (rx)
            {
                File.AppendAllText(Path.Combine(folder, "sent.txt"),
                    string.Join(" ", bytes.Select(b => b.ToString("X2"))) + Environment.NewLine);
                Answer(bytes);
            }
            written = (uint)size;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Read(byte[] data, uint size, ref uint read)
        {
            if (!Plugged())
                return FT_STATUS.FT_IO_ERROR;
            lock (rx)
            {
                read = 0;
                var samples = SamplesWaiting();
                while (read < size && (rx.Count > 0 || samples-- > 0))
                    data[read++] = rx.Count > 0 ? rx.Dequeue() : NextSample();
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetRxBytesAvailable(ref uint rxBytes)
        {
            if (!Plugged())
                return FT_STATUS.FT_IO_ERROR;
            lock (rx)
            {
                rxBytes = (uint)(rx.Count + SamplesWaiting());
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetTxBytesWaiting(ref uint txBytes)
        {
            if (!Plugged())
                return FT_STATUS.FT_IO_ERROR;
            txBytes = 0;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Purge(FT_PURGE mask)
        {
            if (!Plugged())
                return FT_STATUS.FT_IO_ERROR;
            if (mask == FT_PURGE.FT_PURGE_RX)
            {
                lock (rx)
                {
                    rx.Clear();
                    if (irPosition >= 0)
                        irPosition += SamplesWaiting();
                }
            }
            return FT_STATUS.FT_OK;
        }

        // Unplugging (the folder or the variable gone) loses the handle.
        private bool Plugged()
        {
            var path = Environment.GetEnvironmentVariable("BJ254_STANDIN");
            return IsOpen && path == folder && Directory.Exists(folder);
        }

        private int SamplesWaiting()
        {
            if (irPosition < 0)
                return 0;
            return (int)(DateTime.Now.Subtract(irStart).TotalMilliseconds * SAMPLES_PER_MS) - irPosition;
        }

        private byte NextSample()
        {
            var sample = irPosition < irSamples.Length ? irSamples[irPosition] : (byte)0;
            irPosition++;
            return sample;
        }

        // One write is one command: a lone byte, or 00 and a command byte with its arguments. The
        // write after an IR play header holds samples and is not a command.
        private void Answer(byte[] bytes)
        {
            if (samplesFollow)
            {
                samplesFollow = false;
                return;
            }

            if (bytes.Length == 1)
            {
                if (bytes[0] == 0xFF)
                    rx.Enqueue(0);
                else if (bytes[0] == 0x05)
                    irPosition = -1;
                return;
            }

            if (bytes.Length < 2 || bytes[0] != 0x00)
                return;

            switch (bytes[1])
            {
                case 0x02:
                case 0x38:
                    samplesFollow = true;
                    break;
                case 0x07:
                    user = bytes[2];
                    rx.Enqueue(0);
                    break;
                case 0x08:
                    rx.Enqueue(user);
                    break;
                case 0x0B:
                    var file = Path.Combine(folder, "version");
                    rx.Enqueue(File.Exists(file) ? byte.Parse(File.ReadAllText(file).Trim()) : (byte)DEFAULT_VERSION);
                    break;
                case 0x01:
                case 0x39:
                    var ir = Path.Combine(folder, "ir.bin");
                    irSamples = File.Exists(ir) ? File.ReadAllBytes(ir) : new byte[0];
                    irPosition = 0;
                    irStart = DateTime.Now;
                    break;
            }
        }
    }
}
