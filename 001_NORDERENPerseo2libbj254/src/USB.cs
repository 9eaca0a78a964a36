/*
 * Keeps one shared FTDI device handle behind static methods that open it on demand and reopen it
 * after failures. Open checks for the driver library, closes any previous handle, and tries each
 * known description in turn until one opens. Write and both Read overloads first probe the
 * transmit queue; if that probe throws they call Open, then check the handle again before
 * transferring. Every non-OK FTDI status is turned into an exception that carries the status name.
 */
using System;
using FTD2XX_NET;
using System.Threading;
using System.IO;

namespace NORDEREN.Perseo2.libbj254
{
    static class USB
    {
        /// <summary>
        /// Open tries these descriptions in this order and stops at the first that opens, so
        /// earlier entries win when several matching devices are attached.
        /// </summary>
        private static readonly string[] DESCRIPTORS =
        {
            "NORDEREN-254 - Mando para PC",
            "NORDEREN-254",
            "NORDEREN-254-M",
            "NORDEREN-260",
            "NORDEREN-261"
        };
        /// <summary>
        /// Only a positive driver check is cached; a missing library is looked for again on the
        /// next Open.
        /// </summary>
        private static bool driver = false;
        private static FTDI ftdiDevice;

        public static void Open()
        {
            if (!CheckDriver())
            {
                throw new Exception("FTDI Driver not available");
            }

            // Releases any handle still open before a new FTDI object replaces it, so the old one
            // is not left open and unreachable.
            Close();
            ftdiDevice = new FTDI();

            // Initially, we set our status to something other than FT_OK
            FTDI.FT_STATUS status = FTDI.FT_STATUS.FT_DEVICE_NOT_FOUND;

            foreach (var descriptor in DESCRIPTORS)
            {
                status = ftdiDevice.OpenByDescription(descriptor);
                if (status == FTDI.FT_STATUS.FT_OK)
                {
                    break;
                }
            }

            // After the loop, status holds the result of the last description tried, so the
            // message reports why the final attempt failed.
            if (status != FTDI.FT_STATUS.FT_OK)
            {
                throw new Exception("Unable to connect to USB device: " + status.ToString());
            }
        }

        public static int Write(Byte[] data, int size)
        {
            // The queue query doubles as a liveness check: if it throws, for example after the
            // device was unplugged, the handle is reopened before writing.
            try
            {
                GetWriteBufferStatus();
            }
            catch
            {
                Open();
            }
            
            if (ftdiDevice == null || !ftdiDevice.IsOpen)
            {
                Open();
            }

            var written = 0u;
            FTDI.FT_STATUS status = ftdiDevice.Write(data, size, ref written);
            if (status != FTDI.FT_STATUS.FT_OK)
            {
                throw new Exception("Unable to write to USB device: " + status.ToString());
            }
            // written is the number of bytes the driver accepted, which can be less than size.
            return (int)written;
        }

        public static int Read(Byte[] data, int size)
        {
            try
            {
                GetWriteBufferStatus();
            }
            catch
            {
                Open();
            }

            if (ftdiDevice == null || !ftdiDevice.IsOpen)
            {
                Open();
            }

            var read = 0u;
            FTDI.FT_STATUS status = ftdiDevice.Read(data, (uint)size, ref read);
            if (status != FTDI.FT_STATUS.FT_OK)
            {
                throw new Exception("Unable to read from USB device: " + status.ToString());
            }
            return (int)read;
        }

        public static int Read(Byte[] data, int size, int ms)
        {
            try
            {
                GetWriteBufferStatus();
            }
            catch
            {
                Open();
            }

            if (ftdiDevice == null || !ftdiDevice.IsOpen)
            {
                Open();
            }

            // Polls until at least one byte is waiting or ms milliseconds pass; on timeout it
            // returns 0 and leaves data untouched, so with ms = 25 an idle device gives 0 after
            // about 25 ms.
            var INIT = DateTime.Now;
            while (GetReadBufferStatus() == 0)
            {
                // Sleep(0) only yields the rest of the time slice, so this wait spins rather than
                // sleeping a fixed interval.
                Thread.Sleep(0);

                if (DateTime.Now.Subtract(INIT).TotalMilliseconds > ms)
                {
                    return 0;
                }
            }

            var read = 0u;
            FTDI.FT_STATUS status = ftdiDevice.Read(data, (uint)size, ref read);
            if (status != FTDI.FT_STATUS.FT_OK)
            {
                throw new Exception("Unable to read from USB device: " + status.ToString());
            }
            return (int)read;
        }

        public static int GetReadBufferStatus()
        {
            if (ftdiDevice == null || !ftdiDevice.IsOpen)
            {
                Open();
            }

            var rxbytes = 0u;
            FTDI.FT_STATUS status = ftdiDevice.GetRxBytesAvailable(ref rxbytes);
            if (status != FTDI.FT_STATUS.FT_OK)
            {
                throw new Exception("Unable to get buffer status from USB device: " + status.ToString());
            }
            return (int)rxbytes;
        }

        public static int GetWriteBufferStatus()
        {
            if (ftdiDevice == null || !ftdiDevice.IsOpen)
            {
                Open();
            }

            var txbytes = 0u;
            FTDI.FT_STATUS status = ftdiDevice.GetTxBytesWaiting(ref txbytes);
            if (status != FTDI.FT_STATUS.FT_OK)
            {
                throw new Exception("Unable to get buffer status from USB device: " + status.ToString());
            }
            return (int)txbytes;
        }

        /// <summary>
        /// Empties the receive queue by reading exactly the reported count until a query returns
        /// zero, so bytes arriving between passes are drained too.
        /// </summary>
        public static void CleanReadBuffer()
        {
            int size;

            do
            {
                size = GetReadBufferStatus();
                if (size != 0)
                {
                    Read(new byte[size], size);
                }
            } while (size != 0);
        }

        public static void Purge()
        {
            if (ftdiDevice == null || !ftdiDevice.IsOpen)
            {
                Open();
            }

            // Clears both driver queues so the reply to the next command is not mixed with stale
            // bytes.
            ftdiDevice.Purge(FTDI.FT_PURGE.FT_PURGE_RX);
            ftdiDevice.Purge(FTDI.FT_PURGE.FT_PURGE_TX);
        }

        internal static void Close()
        {
            if (ftdiDevice != null && ftdiDevice.IsOpen)
            {
                ftdiDevice.Close();
            }
            // A null handle makes the next call to any method reopen the device.
            ftdiDevice = null;
        }

        private static bool CheckDriver()
        {
            if (driver)
            {
                return true;
            }
            
            // The library is only looked for in the system folder.
            driver = File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "FTD2XX.DLL"));
            return driver;
        }
    }
}
