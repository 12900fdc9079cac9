/*
 * Serves as the base view model for one line of a registration receipt. The constructor records
 * the owning list and calls SetValues, which copies the position number and the position text.
 * When the text is null or empty, it falls back to the model's runtime type name. The
 * strike-through and text visibilities are recomputed from Model.IsCanceled on every read rather
 * than kept as state, so exactly one of them is Visible. Setters raise change notifications
 * through the base class.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.Log4Net;
using GUI_Common_Journal.Common;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract
{
    public abstract class RegistrationReceiptPositionVM : ABaseVM, IConvertableViewModel<ARegistrationReceiptPosition>
    {
        protected ReceiptPositionListVM Owner { get; set; }

        protected RegistrationReceiptPositionVM(ARegistrationReceiptPosition pModel, ReceiptPositionListVM pOwner)
        {
            Owner = pOwner;

            SetValues(pModel);
        }

        #region Model Part

        private int mPosition_number;
        public Visibility PositionNumberVisibility
        {
            get { return mPosition_number_visibility; }
            set
            {
                mPosition_number_visibility = value;
                ThrowPropertyChangedEvent("PositionNumberVisibility");
            }
        }

        public int PositionNumber
        {
            get { return mPosition_number; }
            set
            {
                mPosition_number = value;
                ThrowPropertyChangedEvent("PositionNumber");
            }
        }

        private string mPosition_text;
        public string PositionText
        {
            get { return mPosition_text; }
            set
            {
                mPosition_text = value;
                ThrowPropertyChangedEvent("PositionText");
            }
        }

        private Visibility mStrike_through_visibility;
        /// <summary>
        /// Any value a caller assigns is overwritten at the next read. The setter's notification
        /// only makes bindings read again, which returns the value derived from IsCanceled. Model
        /// must be set before this getter is read.
        /// </summary>
        public Visibility StrikeThroughVisibility
        {
            get
            {
                mStrike_through_visibility = Model.IsCanceled ? Visibility.Visible : Visibility.Collapsed;
                return mStrike_through_visibility;
            }
            set
            {
                mStrike_through_visibility = value;
                ThrowPropertyChangedEvent("StrikeThroughVisibility");
            }
        }

        private Visibility mPosition_text_visibility;
        public Visibility PositionTextVisibility
        {
            get
            {
                mPosition_text_visibility = Model.IsCanceled ? Visibility.Collapsed : Visibility.Visible;
                return mPosition_text_visibility;
            }
            set
            {
                mPosition_text_visibility = value;
                ThrowPropertyChangedEvent("PositionTextVisibility");
            }
        }

        public ARegistrationReceiptPosition ToDataTransferObject()
        {
            return Model;
        }

        public ARegistrationReceiptPosition Model { get; set; }

        /// <summary>
        /// Stays at its default, Visibility.Visible, until a caller assigns
        /// PositionNumberVisibility.
        /// </summary>
        private Visibility mPosition_number_visibility;

        /// <summary>
        /// A null model is stored as is and leaves the text and number at their previous values.
        /// For a model with an empty PositionText, the text becomes the model's full type name,
        /// including its namespace.
        /// </summary>
        public void SetValues(ARegistrationReceiptPosition pModel)
        {
            Model = pModel;

            if (Model == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(Model.PositionText))
            {
                PositionText = Model.GetType().ToString();
            }
            else
            {
                PositionText = Model.PositionText;
            }

            PositionNumber = Model.PositionNumber;
        }

        #endregion Model Part

        #region Gui Part

        protected void SetVisuals()
        {
        }

        #endregion Gui Part
    }
}
