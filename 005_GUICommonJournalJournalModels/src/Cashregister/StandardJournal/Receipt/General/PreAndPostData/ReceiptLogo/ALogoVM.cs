/*
 * Holds a logo image as a WPF BitmapSource for binding, and offers an invert command that is
 * enabled only while an image is present. The SetLogo overloads form a chain: a path string is
 * loaded into a drawing Bitmap, the Bitmap is converted to a BitmapSource, and only a non-null
 * result replaces Source.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Helper;
using System;
using System.Windows.Media.Imaging;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.PreAndPostData.ReceiptLogo {
  public abstract class ALogoVM : ABaseVM {
    public RelayCommand InvertCommand {
      get {
        return this.mInvertCommand ?? (this.mInvertCommand = new RelayCommand(this.InvertCommandExecute, this.InvertCommandCanExecute));
      }
      set {
        this.mInvertCommand = value;
        this.ThrowPropertyChangedEvent("InvertCommand");
      }
    }

    private bool InvertCommandCanExecute(object pObj) {
      return this.Source != null;
    }

    private void InvertCommandExecute(object pObj) {
    }

    private string mCaption;

    private RelayCommand mInvertCommand;

    private BitmapSource mSource;

    public BitmapSource Source {
      get {
        return this.mSource;
      }
      set {
        this.mSource = value;
        this.ThrowPropertyChangedEvent("Source");
      }
    }

    protected void SetLogo(System.Drawing.Bitmap pLogo) {
      if ( pLogo == null ) {
        return;
      }
      BitmapSource lLogo = null;
      // A failed conversion is logged as a warning and leaves lLogo null, so Source keeps its
      // previous image.
      try {
        lLogo = ImageHelper.BitmapToBitmapSource(pLogo);
      }
      catch ( Exception e ) {
        Log.Warn(e.Message);
      }
      SetLogo(lLogo);
    }

    private void SetLogo(BitmapSource pLogo) {
      if ( pLogo == null ) {
        return;
      }
      Source =pLogo;
    }

    protected void SetLogo(string pLogoUrl) {
      System.Drawing.Bitmap lLogo = ImageHelper.String2Bitmap(pLogoUrl);
      SetLogo(lLogo);
    }

    protected void SetLogo(ALogoVM pLogo) {
      SetLogo(pLogo.Source);
    }
  }
}
