using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Main.Communication.Client;
using Main.MainForm;
using Main.Setting;

namespace Main.Tests
{
    /// <summary>Runs the stand-in register (stubs/CashRegister) on loopback for one test.</summary>
    public sealed class Register : IDisposable
    {
        public const string Mac = "02:00:00:00:00:01";
        private readonly Process process;

        public Register(string args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CashRegister.exe");
            process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --mac " + Mac + " --parent " + Process.GetCurrentProcess().Id + " " + args)
            { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = Path.GetTempPath() });
            // The stand-in writes one line once it listens, and ends if it cannot (the port is taken).
            if (process.StandardOutput.ReadLine() == null)
                throw new InvalidOperationException("the stand-in register did not start: port 23057 in use?");
            process.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
            for (int i = 0; i < 50 && EcrInfo.CheckConnectedEthernetEcr(Mac); i++) Thread.Sleep(100);
        }

        /// <summary>A store with a register that has the stand-in's MAC address, selected in the main window and connected.</summary>
        public static EcrInfo AddAndConnect(MainFormV main, string storeName, string regName)
        {
            int storeId = MainFormC.AddStore(storeName);
            SetRegisterM.InsertData(new EcrInfo { StoreId = storeId, RegDesc = regName, CommType = "ETHERNET", MacAddr = Mac, Printer = "RECEIPT,1ST" });
            main.Controller.SelectRegister(storeId, EcrInfo.GetRegIdwithDesc(storeId, regName));
            if (!EcrInfo.CheckConnectedEthernetEcr(Mac))
                new ClientEcr("127.0.0.1", System.Text.Encoding.ASCII.GetBytes("0000"));
            WaitDone(main); // selecting a register reloads the open screen, which may fill it in the background
            return main.selectedEcr;
        }

        /// <summary>A store with an NR-400 register that is not connected, selected in the main window.</summary>
        public static EcrInfo AddOffline(MainFormV main, string storeName, string regName)
        {
            int storeId = MainFormC.AddStore(storeName);
            SetRegisterM.InsertData(new EcrInfo { StoreId = storeId, RegDesc = regName, Model = "NR-400", CommType = "ETHERNET", Printer = "RECEIPT,1ST" });
            main.Controller.SelectRegister(storeId, EcrInfo.GetRegIdwithDesc(storeId, regName));
            return main.selectedEcr;
        }

        /// <summary>Runs the message loop until the main window is enabled again (a transfer has ended).</summary>
        public static void WaitDone(MainFormV main)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            do { Application.DoEvents(); Thread.Sleep(20); } while (!main.Enabled && DateTime.Now < end);
            Application.DoEvents();
        }
    }
}
