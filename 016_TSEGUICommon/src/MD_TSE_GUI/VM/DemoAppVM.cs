/*
 * View model for the demo application's main view. It lazily builds a HostVM, and from the TSE
 * selected in that host's journal it lazily builds a test helper. OpenDirectoryCommand turns a
 * fixed key string into a relative path and hands it to the operating system shell to open.
 * Reading TSETestHelper reads Host first, so the host, and the journal it exposes, must be ready
 * before the test helper is first read.
 */
using System;

using TSE_GUICommon.General;
using MD_TSE_GUI.VM.Host;

namespace MD_TSE_GUI.VM
{
    public class DemoAppVM : ABaseVM
    {
        private const string QuickmanualPath = @"Files\Quickmanual.pdf";
        private const string ImplementationRequirements = @"Files\TSEImplementationRequirements.pdf";

        #region Host
        /// <summary>
        /// Stays null until Host is first read. The getter then creates it with this view model as
        /// its owner.
        /// </summary>
        private HostVM mHost;
        #endregion

        #region ATSE
        private MD_TSE_GUI.VM.TSE.TestHelper.TestHelperVM mTSETestHelper;
        public MD_TSE_GUI.VM.TSE.TestHelper.TestHelperVM TSETestHelper
        {
            get
            {
                if (mTSETestHelper == null)
                {
                    // Only the first read asks the cash-register wrapper for the selected TSE.
                    // Later reads return the cached helper even if the selection has changed.
                    // Assigning null through the setter makes the next read build a new helper
                    // from the current selection.
                    mTSETestHelper = new MD_TSE_GUI.VM.TSE.TestHelper.TestHelperVM(this.Host.Journal.CashregisterTSEWrapper.GetSelectedTSE());
                }
                return mTSETestHelper;
            }

            // Raising the change notification makes bindings re-read the getter, which rebuilds
            // the helper when null was assigned.
            set { mTSETestHelper = value; ThrowPropertyChangedEvent("TSETestHelper"); }
        }
        #endregion
        #region HostVM Host

        public HostVM Host
        {
            get
            {
                if (mHost == null)
                {
                    mHost = new HostVM(this);
                }
                return mHost;
            }

            set
            {
                mHost = value;
                ThrowPropertyChangedEvent("Host");
            }
        }

        #endregion
        #region RelayCommand OpenDirectoryCommand

        private RelayCommand mOpenDirectoryCommand;

        public RelayCommand OpenDirectoryCommand
        {
            get
            {
                if (mOpenDirectoryCommand == null)
                {
                    // The command is built only once, so every binding shares one instance and one
                    // pair of delegates.
                    mOpenDirectoryCommand = new RelayCommand(OpenDirectoryCommandExecute, OpenDirectoryCommandCanExecute);
                }
                return mOpenDirectoryCommand;
            }
        }
    
        
        private void OpenDirectoryCommandExecute(object obj)
        {
            string RelativePath = @"";

            // A null command parameter throws a NullReferenceException here, before the switch.
            // Keys must match exactly and are case-sensitive, so "quickmanual" falls to the
            // default branch.
            string param = obj.ToString();
            switch (param)

            {
                case "QuickManual":
                    RelativePath = @"Files\Manual";
                    break;
                case "ImplementationRequirements":
                    RelativePath = @"Files\ImplementationRequirements";
                    break;
                case "BSI_TR_1.0.0":
                    RelativePath = @"Files\BSI_TR\1.0.0";
                    break;
                case "BSI_TR_1.0.1":
                    RelativePath = @"Files\BSI_TR\1.0.1";
                    break;
                case "Abgabenordnung":
                    RelativePath = @"Files\Abgabenordnung";
                    break;
                case "KassSichV":
                    RelativePath = @"Files\KassenSichV";
                    break;
                case "Anwendungserlass":
                    RelativePath = @"Files\Anwendungserlass";
                    break;
                case "SB_E2":
                    RelativePath = @"Files\SB\vE2";
                    break;
                case "SB_F1":
                    RelativePath = @"Files\SB\vF1";
                    break;
                case "SB_F4":
                    RelativePath = @"Files\SB\vF4";
                    break;
                case "NextVersion":
                    RelativePath = @"Files\SB\NextVersion";
                    break;
                case "DSFinV-K":
                    RelativePath = @"Files\DSFinV-K";
                    break;
                case "ChangeLog":
                    RelativePath = @"Files\ChangeLog";
                    break;
                case "SB_0.5.x":
                    RelativePath = @"Files\SB\0.5.x";
                    break;
                case "SB_0.6.x":
                    // These three keys, unlike the others, resolve under the 3rdParty folder
                    // instead of Files.
                    RelativePath = @"3rdParty\0.6.x";
                    break;
                case "SB_0.7.x":
                    RelativePath = @"3rdParty\0.7.x";
                    break;
                case "SB_1.0.x":
                    RelativePath = @"3rdParty\1.0.x";
                    break;
                default:
                    // Any key not listed above ends the command with NotImplementedException, and
                    // nothing is opened.
                    throw new NotImplementedException();
            }
            // The path stays relative, so it is resolved against the process's current working
            // directory, not the executable's folder. The shell then opens whatever is at that
            // path.
            System.Diagnostics.Process.Start(RelativePath);
        }
        private static bool OpenDirectoryCommandCanExecute(object pObj)
        {
            // The command is always enabled, so bound buttons are never greyed out, even for keys
            // the switch does not know.
            return true;
        }
        #endregion       
    }
}
