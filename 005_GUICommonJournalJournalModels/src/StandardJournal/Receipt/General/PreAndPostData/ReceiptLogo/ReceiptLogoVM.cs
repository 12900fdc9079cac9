/*
 * Loads a receipt logo from its model and hands it to the ALogoVM base. The model's Name holds the
 * image: it is opened as a URI for StringLiteral logos or converted with String2Bitmap for Base64
 * logos, then resized and set. An empty Name hides the logo instead.
 */
using System;
using System.Diagnostics.PerformanceData;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Logo;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Helper;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.PreAndPostData.ReceiptLogo
{
    public class ReceiptLogoVM : ALogoVM, IConvertableViewModel<Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Logo.ReceiptLogo>
    {
        public ReceiptLogoVM(Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Logo.ReceiptLogo pModel)
        {
            SetValues(pModel);
        }

        public Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Logo.ReceiptLogo Model
        {
            get; set; }

        public void SetValues(Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Logo.ReceiptLogo pModel)
        {
            if (pModel == null)
            {
                pModel = new Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Logo.ReceiptLogo();
            }
            Model = pModel;
            // A null or empty Name means no logo, so the view model is made invisible instead of
            // loading an image.
            if (!string.IsNullOrEmpty(Model.Name))
            {
                System.Drawing.Bitmap logo = null;

                if (Model.LogoType == LogoType.StringLiteral)
                {
                    // System.Uri throws UriFormatException when Name is not a valid absolute URI,
                    // which aborts construction.
                    logo = ImageHelper.Uri2Bitmap(new System.Uri(Model.Name));
                }
                
                else if (Model.LogoType == LogoType.Base64)
                {
                    logo = Model.Name.String2Bitmap();
                }
                else
                {
                    // Any other LogoType throws, so construction of this view model fails as well.
                    throw new System.NotImplementedException("LogoType not implemented");
                }

                logo = ImageHelper.ResizeImage(logo, 100, 150);


                SetLogo(logo);
            }
            else
            {
                SetInvisible();
            }
        }

        /// <summary>
        /// Returns the held model unchanged, because nothing in this view model edits it.
        /// </summary>
        public Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Logo.ReceiptLogo ToDataTransferObject()
        {
            return Model;
        }
    }
}
