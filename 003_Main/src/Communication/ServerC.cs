/*
 * Handles the connect and disconnect events raised by the AcceptServer singleton, which the
 * constructor subscribes to. On connect, a MAC address that ServerM.SearchRegister finds leads to
 * a notice naming the store and register. An unknown MAC leads to a question: Yes opens
 * QuickSettingV for that connection, and No closes the client connection. On disconnect, the
 * register is looked up by MAC and a notice is shown. Both paths first restore a minimized main
 * form, and afterwards redraw it if its current view is ProgramUp, ProgramDown or ReportUp.
 */
using Common;
using Common.Define;
using Common.Function;
using Common.Logger;
using Main.MainForm;
using Main.Resources.Language;
using Main.Setting;
using System;
using System.Data.SQLite;
using System.Windows.Forms;

namespace Main.Communication
{
    class ServerC
    {
        #region property
        /// <summary>このクラスのインスタンスを一意に識別する番号</summary>
        public int Id { get; set; }
        /// <summary>Store情報インスタンスを一意に識別する番号</summary>
        public int StoreId { get; set; }
        /// <summary>レジ機器の説明情報</summary>
        public string Desc { get; set; }
        /// <summary>レジ機器のモデル情報</summary>
        public string Model { get; set; }
        /// <summary>レジ機器のキーボード情報</summary>
        public string Keyboard { get; set; }
        /// <summary>レジ機器のプリンタ情報</summary>
        public string Printer { get; set; }
        /// <summary>レジ機器のバージョン情報</summary>
        public string Version { get; set; }
        /// <summary>レジ機器のチェックサム情報</summary>
        public string CheckSum { get; set; }
        /// <summary>通信方法。（RS232C、ETHERNET）</summary>
        public string CommType { get; set; }
        /// <summary>ECRと通信に使用するPC側通信ポート番号。</summary>
        public string CommPort { get; set; }
        /// <summary>RS232C通信時のBaudrate情報を格納する。ETHERNET通信時は"-"<br />の値が設定されます。</summary>
        public string BaudRate { get; set; }
        /// <summary>ETHERNET通信時のMACアドレス。</summary>
        public string MacAddr { get; set; }
        /// <summary>機器のプロトコルバージョン情報</summary>
        public string ProtoVer { get; set; }
        /// <summary>メインフォームのインスタンスを格納する変数</summary>
        private MainFormV mainFormV;
        #endregion property

        /// <summary>
        /// The form is kept so the event handlers can change its window state and refresh its view
        /// later.
        /// </summary>
        public ServerC(MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;
            // Every instance adds its own handlers to the shared AcceptServer, and no handler is
            // removed here, so two instances would each react to the same connection.
            AcceptServer acceptServer = AcceptServer.getObject();
            acceptServer.ConnectedEcr += notify;
            acceptServer.DisConnectedEcr += DisconnNotify;
        }

        /// <summary>
        /// 接続通知イベント
        /// </summary>
        public void notify(EcrInfoWithMAC _ecr)
        {
            //登録されているかチェックしてから登録確認を行う。
            string macAddr = _ecr.Info.MacAddr;
            // A true result sends the flow to the notice branch. A false result sends it to the
            // question about creating the register.
            bool chkrslt = ServerM.SearchRegister(macAddr);
            if (chkrslt)
            {
                //holding id
                EcrInfo info = EcrInfo.GetAllEcrInfo(ServerM.StoreId, ServerM.RegId);
                //minimizeの場合は、フォーカスする。
                if (mainFormV.WindowState == FormWindowState.Minimized)
                {
                    // A minimized form is restored to the size the theme asks for: Maximized when
                    // FormFullscreen is set, Normal otherwise.
                    if (ThemeInfo.FormFullscreen)
                    {
                        mainFormV.Invoke((MethodInvoker)(() => mainFormV.WindowState = FormWindowState.Maximized));
                    }
                    else
                    {
                        mainFormV.Invoke((MethodInvoker)(() => mainFormV.WindowState = FormWindowState.Normal));
                    }

                    // Each window change goes through Invoke, so it runs on the thread that owns
                    // mainFormV.
                    mainFormV.Invoke((MethodInvoker)(() => mainFormV.Show()));
                    mainFormV.Invoke((MethodInvoker)(() => mainFormV.Activate()));
                    mainFormV.Invoke((MethodInvoker)(() => mainFormV.SendToBack()));
                }
                Control.CheckForIllegalCrossThreadCalls = false;
                // The message reads as the store description in quotes, the word Store, the
                // register description in quotes, and then the localized suffix.
                string regmsg = "\"" + info.StoreDesc + "\" Store \"" + info.RegDesc + "\"" + DescList.MSG_REGISTER_ACCESS;
                MainFormV.ShowMsgBox(regmsg);
                // Only these three views show register data, so only they are redrawn; other views
                // are left as they are.
                if (mainFormV.CurrentView == MainFormV.FormList.ProgramUp
                    || mainFormV.CurrentView == MainFormV.FormList.ProgramDown
                    || mainFormV.CurrentView == MainFormV.FormList.ReportUp)
                {
                    mainFormV.Invoke((MethodInvoker)(() => mainFormV.ShowCurrentView()));
                }
            }
            else
            {
                //minimizeの場合は、フォーカスする。
                if (mainFormV.WindowState == FormWindowState.Minimized)
                {
                    if (ThemeInfo.FormFullscreen)
                    {
                        mainFormV.Invoke((MethodInvoker)(() => mainFormV.WindowState = FormWindowState.Maximized));
                    }
                    else
                    {
                        mainFormV.Invoke((MethodInvoker)(() => mainFormV.WindowState = FormWindowState.Normal));
                    }

                    mainFormV.Invoke((MethodInvoker)(() => mainFormV.Show()));
                    mainFormV.Invoke((MethodInvoker)(() => mainFormV.Activate()));
                    mainFormV.Invoke((MethodInvoker)(() => mainFormV.SendToBack()));
                }
                Control.CheckForIllegalCrossThreadCalls = false;
                // The connection stays open while the user answers, and it is closed only on the
                // No branch.
                DialogResult qres = MainFormV.ShowQuestionMsg(DescList.MSG_Q_REGISTER_CREATE);
                if (qres == DialogResult.Yes)
                {
                    // The dialog is centred on the main form. For example, left 100 and width 800
                    // give x = 100 + 400 = 500.
                    int x = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
                    int y = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;
                    QuickSettingV dlg = new QuickSettingV(mainFormV, _ecr, x, y);
                    dlg.ShowDialog();
                }
                else
                {
                    // Declining closes the client socket, so this MAC stays unregistered until it
                    // connects again.
                    _ecr.Client.Close();
                }
            }
        }

        /// <summary>
        /// 接続切断通知イベント
        /// </summary>
        public void DisconnNotify(EcrInfoWithMAC _ecr)
        {
            // Events that arrive after the main form is gone are ignored, because Invoke cannot be
            // used on a disposed control.
            if (!mainFormV.IsDisposed)
            {
                //minimizeの場合は、フォーカスする。
                if (mainFormV.WindowState == FormWindowState.Minimized)
                {
                    if (ThemeInfo.FormFullscreen)
                    {
                        mainFormV.Invoke((MethodInvoker)(() => mainFormV.WindowState = FormWindowState.Maximized));
                    }
                    else
                    {
                        mainFormV.Invoke((MethodInvoker)(() => mainFormV.WindowState = FormWindowState.Normal));
                    }
                    mainFormV.Invoke((MethodInvoker)(() => mainFormV.Show()));
                    mainFormV.Invoke((MethodInvoker)(() => mainFormV.Activate()));
                    mainFormV.Invoke((MethodInvoker)(() => mainFormV.SendToBack()));
                }
                string macAddr = _ecr.Info.MacAddr;
                // The lookup is by MAC here, while notify looks up by the ServerM store and
                // register ids after a successful search.
                EcrInfo info = EcrInfo.GetAllEcrInfo(macAddr);
                Control.CheckForIllegalCrossThreadCalls = false;
                string regmsg = "\"" + info.StoreDesc + "\" Store \"" + info.RegDesc + "\"" + DescList.MSG_REGISTER_DISCONNECT;
                MainFormV.ShowMsgBox(regmsg);
                if (mainFormV.CurrentView == MainFormV.FormList.ProgramUp
                    || mainFormV.CurrentView == MainFormV.FormList.ProgramDown
                    || mainFormV.CurrentView == MainFormV.FormList.ReportUp)
                {
                    mainFormV.Invoke((MethodInvoker)(() => mainFormV.ShowCurrentView()));
                }
            }
        }
        /// <summary>
        /// Fills the device properties from the connect packet. CommType is fixed to "ETHERNET",
        /// and CommPort and BaudRate are cleared, because the data comes from a network connection.
        /// </summary>
        private void CopyEcrInfo(EcrInfoWithMAC _ecr)
        {
            this.Model = _ecr.Info.Model;
            this.Keyboard = _ecr.Info.KeyBoard;
            this.Printer = _ecr.Info.Printer;
            this.Version = _ecr.Info.Version;
            this.CheckSum = _ecr.Info.CheckSum;
            this.CommType = "ETHERNET";
            this.CommPort = "";
            this.BaudRate = "";
            this.MacAddr = _ecr.Info.MacAddr;
            this.ProtoVer = _ecr.Info.ProtocolVersion;
        }
    }
}
