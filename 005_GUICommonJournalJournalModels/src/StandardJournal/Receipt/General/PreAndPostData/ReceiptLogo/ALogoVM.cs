/*
 * Base view model for a receipt logo image, exposed to WPF as a BitmapSource in Source. The
 * SetLogo overloads accept a GDI+ Bitmap, a string turned into a Bitmap, or another logo view
 * model. All of them end in the private BitmapSource overload, which assigns Source only when the
 * image is not null.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Common_Journal.JournalModels.StandardJournal.Current;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General.PostPreDataInformation;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Logo;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Helper;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.PreAndPostData.ReceiptLogo
{
    public abstract class ALogoVM : ABaseVM
    {
        /// <summary>
        /// A conversion failure is logged as a warning and leaves Source unchanged, because the
        /// next overload ignores the null result.
        /// </summary>
        protected void SetLogo(Bitmap pLogo)
        {
            if (pLogo == null)
            {
                return;
            }
            BitmapSource bitmapSource = null;
            try
            {
                bitmapSource = pLogo.BitmapToBitmapSource();
            }
            catch (System.Exception e)
            {
                Log.Warn(e.Message);
            }
            SetLogo(bitmapSource);
        }

        private void SetLogo(BitmapSource pLogo)
        {
            if (pLogo == null)
            {
                return;
            }
            Source = pLogo;
        }

        /// <summary>
        /// Converts the string with the String2Bitmap helper, then follows the Bitmap path above.
        /// </summary>
        protected void SetLogo(string pLogoUrl)
        {
            var imgSource = pLogoUrl.String2Bitmap();
            SetLogo(imgSource);
        }

        private string mCaption;

        private RelayCommand mInvertCommand;
        public RelayCommand InvertCommand
        {
            get { return mInvertCommand ?? (mInvertCommand = new RelayCommand(InvertCommandExecute, InvertCommandCanExecute)); }
            set { mInvertCommand = value; ThrowPropertyChangedEvent("InvertCommand"); }
        }

        /// <summary>
        /// Enabled only once an image has been set.
        /// </summary>
        private bool InvertCommandCanExecute(object pObj)
        {
            return Source != null;
        }

        private void InvertCommandExecute(object pObj)
        {

        }

        private BitmapSource mSource;
        public BitmapSource Source
        {
            get { return mSource; }
            set { mSource = value; ThrowPropertyChangedEvent("Source"); }
        }

        /// <summary>
        /// Takes over the other view model's image. A null Source there leaves this one unchanged.
        /// </summary>
        protected void SetLogo(ALogoVM pLogo)
        {
            SetLogo(pLogo.Source);
        }
    }
}
