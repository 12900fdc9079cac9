/*
 * Shows directly verifiable security data as readable text, as a QR code image, or both, switched
 * through a view type selector. Every form starts from the same string, produced by
 * VerifyableData2StringConverter from Model. SetViewType sets the two visibilities and fills
 * QRCode or AsString only for the forms it shows. The QR image is rendered by ZXing at 150 by 150
 * as a System.Drawing bitmap and converted to a WPF BitmapImage through an in-memory BMP. The
 * selector is created on first read with its change handler attached, so picking another view type
 * reruns SetViewType.
 */
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CytaNex.IF;
using CytaNex.IF.LogMessageLink;
using TSE_GUICommon.General;
using TSE_GUICommon.General.EnumSelection;
using TSE_GUICommon.General.List;
using ZXing.Common;
using Size = System.Drawing.Size;

namespace TSE_GUICommon.ReceiptData
{
    public class DirectlyVerifyableSecurityDataVM : LogMessageLinkVM, IConvertableViewModel<DirectlyVerifyableSecurityData>
    {
        /// <summary>
        /// Hide all elements
        /// </summary>
        public override void SetInvisible()
        {
            // Only the validateable receipt area is collapsed here; the QR and text visibilities
            // keep their current values.
            ValidateableReceiptVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The base constructor first takes the signature counter and error from pModel, then
        /// SetValues stores the object in this class's own Model, which the string converter reads.
        /// With a null pModel the two levels end up holding different newly created objects.
        /// </summary>
        public DirectlyVerifyableSecurityDataVM(DirectlyVerifyableSecurityData pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        private Visibility mQrVisibility;
        public Visibility QRVisibility
        {
            get
            {
                return mQrVisibility;
            }
            set
            {
                mQrVisibility = value;
                ThrowPropertyChangedEvent(nameof(QRVisibility));
            }
        }       
        
        private Visibility mTextVisibility;
        public Visibility TextVisibility
        {
            get
            {
                return mTextVisibility;
            }
            set
            {
                mTextVisibility = value;
                ThrowPropertyChangedEvent(nameof(TextVisibility));
            }
        }
        
        private EnumSelectionVM<ViewType> mViewType;
        public EnumSelectionVM<ViewType> ViewTypeSelection
        {
            get
            {
                if (mViewType == null)
                {
                    mViewType = new EnumSelectionVM<ViewType>();
                    // The handler is attached before Text is assigned as the initial selection, so
                    // a change event raised by that assignment reaches SetViewType and fills
                    // AsString.
                    mViewType.SelectedItemChanged += SelectedViewTypeChanged;
                    mViewType.SelectedItem = ViewType.Text;
                }

                return mViewType;
            }
            set
            {
                mViewType = value;
                ThrowPropertyChangedEvent(nameof(ViewType));
            }
        }

        private ImageSource mQrCode;
        /// <summary>
        /// Barcode / QR Code
        /// </summary>
        public ImageSource QRCode
        {
            get
            {
                return mQrCode;
            }
            set
            {
                mQrCode = value;
                ThrowPropertyChangedEvent(nameof(QRCode));
            }
        }
        
        private string mAsString;
        /// <summary>
        /// QR code content as text
        /// </summary>
        public string AsString
        {
            get
            {
                return mAsString;
            }
            set
            {
                mAsString = value;
                ThrowPropertyChangedEvent(nameof(AsString));
            }
        }

        private Visibility mValidateableReceiptVisibility;
        public Visibility ValidateableReceiptVisibility
        {
            get
            {
                return mValidateableReceiptVisibility;
            }
            set
            {
                mValidateableReceiptVisibility = value;
                ThrowPropertyChangedEvent(nameof(ValidateableReceiptVisibility));
            }
        }

        /// <summary>
        /// Reads the selection back from the property rather than from the event arguments; the
        /// getter does not recreate the selector here because it already exists.
        /// </summary>
        private void SelectedViewTypeChanged(object pSender, ListVM<ViewType>.SelectedItemChangedEventArgs pArgs)
        {
            if (ViewTypeSelection != null)
            {
                SetViewType(ViewTypeSelection.SelectedItem);
            }
        }

        /// <summary>
        /// Any failure while encoding or converting yields null, so the image stays empty instead
        /// of an exception reaching SetViewType.
        /// </summary>
        private ImageSource GenerateQRCode()
        {
            try
            {
                var options = new EncodingOptions
                {
                    Width = 150,
                    Height = 150,
                };

                var writer = new ZXing.BarcodeWriter
                {
                    Format = ZXing.BarcodeFormat.QR_CODE,
                    Options = options
                };

                var result = writer.Write(GenerateQRCodeContent());

                return Convert(result);
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        private string GenerateQRCodeContent()
        {
            return VerifyableData2StringConverter.Convert(Model);
        }

        public DirectlyVerifyableSecurityData Model { get; set; }
        /// <summary>
        /// A null argument is replaced by an empty data object, so Model is never null when the
        /// converter reads it.
        /// </summary>
        public void SetValues(DirectlyVerifyableSecurityData pModel)
        {
            if (pModel == null)
            {
                pModel = new DirectlyVerifyableSecurityData();
            }

            Model = pModel;
        }

        public DirectlyVerifyableSecurityData ToDataTransferObject()
        {
            return Model; ;
        }

        /// <summary>
        /// None hides both forms, QR and Text each show one form and fill only its own property,
        /// and any other value shows both and fills both; the property of a hidden form keeps
        /// whatever it last held.
        /// </summary>
        public void SetViewType(ViewType pViewType)
        {
            if (pViewType == ViewType.None)
            {
                QRVisibility = Visibility.Collapsed;
                TextVisibility = Visibility.Collapsed;
                return;
            }
            if (pViewType == ViewType.QR)
            {
                QRVisibility = Visibility.Visible;
                TextVisibility = Visibility.Collapsed;
                QRCode = GenerateQRCode();
                return;
            }
            if (pViewType == ViewType.Text)
            {
                QRVisibility = Visibility.Collapsed;
                TextVisibility = Visibility.Visible;
                AsString = GenerateQRCodeContent();
                return;
            }

            QRVisibility = Visibility.Visible;
            TextVisibility = Visibility.Visible;

            try
            {
                QRCode = GenerateQRCode();
            }
            catch (System.Exception)
            {
            }

            AsString = GenerateQRCodeContent();
        }
        

        /// <summary>
        /// Saving leaves the stream position at the end, so the stream is rewound to the start
        /// before the BitmapImage reads it; a null bitmap gives null.
        /// </summary>
        public static BitmapImage Convert(System.Drawing.Bitmap pSrc)
        {
            if (pSrc == null)
            {
                return null;
            }
            MemoryStream ms = new MemoryStream();
            pSrc.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            ms.Seek(0, System.IO.SeekOrigin.Begin);
            image.StreamSource = ms;
            image.EndInit();

            return image;
        }
    }
}
