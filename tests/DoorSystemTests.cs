/*
 * Checks DoorSystem against a pseudo-terminal that socat creates at /dev/ttyUSB8, copying every
 * byte written to it onto socat's standard output. xUnit builds a fresh instance per test, so each
 * test starts its own socat and Dispose kills it afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using IrisDoor;
using Xunit;

namespace IrisDoor.Tests
{
    public class DoorSystemTests : IDisposable
    {
        private Process relay;

        public DoorSystemTests()
        {
            // The relay stand-in's port, named in App.config; a killed socat leaves its link.
            File.Delete("/dev/ttyUSB8");
            ProcessStartInfo startInfo = new ProcessStartInfo("socat", "-u pty,raw,echo=0,link=/dev/ttyUSB8 STDOUT");
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            relay = Process.Start(startInfo);
            while (!File.Exists("/dev/ttyUSB8"))
            {
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            relay.Kill();
        }

        [Fact]
        public void OpenSendsUnlockFrameThenLockFrameAfterSleepTime()
        {
            new DoorSystem();
            Stopwatch watch = Stopwatch.StartNew();
            DoorSystem.open();
            watch.Stop();

            // Reading on a task lets the two-second wait fail the test instead of hanging if
            // frames never arrive.
            Task<byte[]> read = Task.Run(() => new BinaryReader(relay.StandardOutput.BaseStream).ReadBytes(16));
            Assert.True(read.Wait(2000));
            Assert.Equal("01-05-00-00-FF-00-8C-3A-01-05-00-00-00-00-CD-CA", BitConverter.ToString(read.Result));
            Assert.True(watch.ElapsedMilliseconds >= 300);
        }

        [Fact]
        public void ConnectToUnlistedPortFails()
        {
            // Only /dev/ttyUSB8 is created, so connecting to ttyUSB7 should return -1.
            Assert.Equal(-1, new DoorSystem().connectSerialPort("/dev/ttyUSB7"));
        }
    }
}
