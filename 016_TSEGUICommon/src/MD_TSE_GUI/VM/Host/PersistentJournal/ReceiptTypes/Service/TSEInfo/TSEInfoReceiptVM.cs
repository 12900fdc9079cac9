/*
 * Service receipt that shows the TSE state, its users, the connection state and a list of custom
 * info lines. It offers a command that copies those lines to the clipboard. The command is created
 * on first read and can execute only while CustomInfo holds at least one line. Copying joins the
 * lines with a newline after each one and passes the result to Clipboard.SetText.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using TSE_GUICommon.General;
using TSE_GUICommon.State;
using TSE_GUICommon.UserAuth;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Service.TSEInfo
{
   public class TSEInfoReceiptVM : AServiceReceiptVM
   {
      private List<string> mCustomInfo;
      private TSEStateVM mTSEState;
      private TSEUserListVM mTSEUsers;
      private string mConnectionState;


      /// <summary>
      /// Cached, so repeated reads of the property return the same RelayCommand instance.
      /// </summary>
      private RelayCommand mCopyCustomInfoFieldsCommand;

      public RelayCommand CopyCustomInfoFieldsCommand
      {
         get
         {
            if (mCopyCustomInfoFieldsCommand == null)
            {
               mCopyCustomInfoFieldsCommand = new RelayCommand(CopyCustomInfoFieldsCommandExecute, CopyCustomInfoFieldsCommandCanExecute);
            }

            return mCopyCustomInfoFieldsCommand;
         }
      }

      private void CopyCustomInfoFieldsCommandExecute(object pObj)
      {
         // Repeats the CanExecute test, so a direct call with no lines does nothing.
         if (this.CustomInfo == null || this.CustomInfo.Count < 1)
         {
            return;
         }

         string lText = CustomInfo2String(this.CustomInfo);
         if (!string.IsNullOrEmpty(lText))
         {
            Clipboard.SetText(lText);
         }
      }

      /// <summary>
      /// For example, lines "A" and "B" give "A\nB\n", and a null collection gives an empty string;
      /// List&lt;string&gt; is accepted because it implements IReadOnlyCollection&lt;string&gt;.
      /// </summary>
      private static string CustomInfo2String(IReadOnlyCollection<string> pCustomInfo)
      {
         string lText = "";
         
         if (pCustomInfo != null)
         {
            foreach (string lLine in pCustomInfo)
            {
               lText += lLine + "\n";
            }
         }

         return lText;
      }


      private bool CopyCustomInfoFieldsCommandCanExecute(object pObj)
      {
         return this.CustomInfo != null && this.CustomInfo.Count > 0;
      }

      /// <summary>
      /// Only the setter calls ThrowPropertyChangedEvent; adding lines to the existing list does
      /// not.
      /// </summary>
      public List<string> CustomInfo
      {
         get
         {
            return this.mCustomInfo;
         }
         set
         {
            this.mCustomInfo = value;
            this.ThrowPropertyChangedEvent("CustomInfo");
         }
      }
      public TSEUserListVM TSEUsers
      {
         get
         {
            return mTSEUsers;
         }
         set
         {
            mTSEUsers = value;
            ThrowPropertyChangedEvent("TSEUsers");
         }
      }


      public TSEStateVM TSEState
      {
         get
         {
            return mTSEState;
         }
         set
         {
            mTSEState = value;
            ThrowPropertyChangedEvent("TSEState");
         }
      }

      public string ConnectionState
      {
         get
         {
            return mConnectionState;
         }
         set
         {
            mConnectionState = value;
            ThrowPropertyChangedEvent("ConnectionState");
         }
      }
   }
}
