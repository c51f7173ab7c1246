using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;

namespace LDSBuslib.Interface
{
    /// <summary>
    /// The bus master on a serial port (8N1). Requests and answers are polled: Mono raises no
    /// DataReceived. While Run is on, bytes that arrive outside a request are handed to
    /// DataReceiveHandler.
    /// </summary>
    public class LDSBusInterface : ILDSInterface
    {
        public event DataHandler<byte> DataReceiveHandler;
        public event BreakHandler BreakReceiveHandler;

        /// <summary>
        /// PortPower powers the bus from the adapter's DTR line; ExternalPower leaves it off.
        /// </summary>
        public PowerOptions_e PowerOption = PowerOptions_e.PortPower;

        private readonly object sync = new object();
        private SerialPort port;
        private Thread listener;
        private volatile bool running;

        public bool IsOpen => port != null && port.IsOpen;

        /// <summary>
        /// Opens the port (a port name or a device path); false when it cannot be opened.
        /// </summary>
        public bool Open(string comm)
        {
            Exit();
            try
            {
                port = new SerialPort(comm, 115200, Parity.None, 8, StopBits.One) { ReadTimeout = 100, WriteTimeout = 1000 };
                port.Open();
                port.DtrEnable = PowerOption == PowerOptions_e.PortPower;
                return true;
            }
            catch (Exception)
            {
                port = null;
                return false;
            }
        }

        public void Run()
        {
            if (!IsOpen || running)
                return;
            running = true;
            listener = new Thread(Listen) { IsBackground = true, Name = "LDSBus listener" };
            listener.Start();
        }

        /// <summary>
        /// Stops the listener and closes the port.
        /// </summary>
        public void Exit()
        {
            running = false;
            listener?.Join(500);
            listener = null;
            lock (sync)
            {
                if (port != null && port.IsOpen)
                    port.Close();
                port = null;
            }
        }

        public void RegisterDataEventHandler(DataHandler<byte> eventHandler)
        {
            DataReceiveHandler += eventHandler;
        }

        public void RegisterBreakEventHandler(BreakHandler eventHandler)
        {
            BreakReceiveHandler += eventHandler;
        }

        private void Listen()
        {
            while (running)
            {
                lock (sync)
                {
                    try
                    {
                        while (IsOpen && port.BytesToRead > 0)
                        {
                            byte b = (byte)port.ReadByte();
                            DataReceiveHandler?.Invoke(b);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Holds the line in break for a moment; the next frame selects a device.
        /// </summary>
        public void SendBreak()
        {
            lock (sync)
            {
                if (!IsOpen)
                    return;
                try
                {
                    port.BreakState = true;
                    Thread.Sleep(1);
                    port.BreakState = false;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Writes the data only; false when the port is not open or the write fails.
        /// </summary>
        public bool SendData(byte[] data)
        {
            lock (sync)
            {
                if (!IsOpen)
                    return false;
                try
                {
                    port.Write(data, 0, data.Length);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Drops waiting input, writes the data, then collects the answer until expected bytes
        /// have come or timeoutMs has passed since the write. Returns exactly the first expected
        /// bytes (the rest of a longer answer is dropped), null if fewer came or the port is not
        /// open, and an empty array at once when expected is 0.
        /// </summary>
        public byte[] SendData(byte[] data, uint expected, int timeoutMs)
        {
            lock (sync)
            {
                if (!IsOpen)
                    return null;
                try
                {
                    port.DiscardInBuffer();
                    port.Write(data, 0, data.Length);
                    byte[] answer = new byte[expected];
                    int count = 0;
                    Stopwatch clock = Stopwatch.StartNew();
                    while (count < expected)
                    {
                        int waiting = port.BytesToRead;
                        if (waiting > 0)
                            count += port.Read(answer, count, (int)Math.Min(waiting, expected - count));
                        else if (clock.ElapsedMilliseconds >= timeoutMs)
                            return null;
                        else
                            Thread.Sleep(1);
                    }
                    return answer;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }
}
