/*
 * When enabled in the app config, the constructor opens the configured serial port at 9600 baud, 8
 * data bits, no parity and one stop bit, and keeps it in a static field; the static open() then
 * writes two fixed hex frames to it with a configured pause between them. open() depends on a
 * DoorSystem having been constructed first, because _serialPort is assigned only in
 * connectSerialPort. If connecting fails, a message is shown and the application exits.
 */
using System;
using System.IO.Ports;
using irisHelper;
using ImageFormatter;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace IrisDoor
{
    public class DoorSystem
    {


        public DoorSystem()
        {

            // Only the exact string "true" enables the port; any other value skips connecting and
            // leaves _serialPort null.
            if (ConfigHelper.GetAppConfig("doorSystemEnable") == "true")
            {
                String PortName = ConfigHelper.GetAppConfig("serialPort");
                if (this.connectSerialPort(PortName) == -1)
                {
                    MessageBox.Show("Connect to serial port failed！");
                    Application.Exit();
                }
            }
        }



        /// <summary>
        /// Read once when the type initializes; a non-numeric value makes Convert.ToInt32 throw. It
        /// is used as milliseconds for Thread.Sleep.
        /// </summary>
        private static int sleepTime = Convert.ToInt32(ConfigHelper.GetAppConfig("sleepTime").ToString());


        private String[] serialPorts;
        private static SerialPort _serialPort;
        private static string frameStr;
        private static byte[] frame;

        /// <summary>
        /// Returns 0 only when sPort exactly matches an available port name and Open succeeds, and
        /// returns -1 in every other case, including exceptions.
        /// </summary>
        public int connectSerialPort(string sPort)
        {
            try
            {
                serialPorts = System.IO.Ports.SerialPort.GetPortNames();
                if (serialPorts.Count() > 0)
                {
                    for (int i = 0; i < serialPorts.Count(); i++)
                    {
                        if (serialPorts[i] == sPort)
                        {
                            _serialPort = new SerialPort();
                            _serialPort.PortName = serialPorts[i];
                            _serialPort.BaudRate = 9600;
                            _serialPort.Parity = Parity.None;
                            _serialPort.DataBits = 8;
                            _serialPort.StopBits = StopBits.One;
                            _serialPort.Handshake = Handshake.None;

                            _serialPort.ReadTimeout = 500;
                            _serialPort.WriteTimeout = 500;
                            _serialPort.Open();
                            return 0;
                        }

                    }
                    // Ports exist but none match, so no message is shown here; the constructor
                    // shows its own.
                    return -1;
                }

                MessageBox.Show("no serial，closeing！");
                return -1;


            }

            catch (Exception ex)
            {
                MessageBox.Show("serial connection failed：" + ex.Message);
                return -1;
            }
        }





        public static void open()
        {


            frameStr = "01 05 00 00 FF 00 8C 3A";
            frame = BitmapFactory.StrToHexBytes(frameStr);

            _serialPort.Write(frame, 0, frame.Length);
            // Blocks the calling thread between the two frames.
            Thread.Sleep(sleepTime);
            frameStr = "01 05 00 00 00 00 CD CA ";
            frame = BitmapFactory.StrToHexBytes(frameStr);
            _serialPort.Write(frame, 0, frame.Length);
            // Waits at most WriteTimeout, which is 500 ms, for the output buffer to drain before
            // any remaining bytes are discarded.
            SpinWait.SpinUntil(() => _serialPort.BytesToWrite == 0, _serialPort.WriteTimeout);
            _serialPort.DiscardOutBuffer();


        }






    }
}
