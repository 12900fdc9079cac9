/*
 * Presents a command result for display. SetValues derives a color, an exception message and the
 * return value text from the model. The colors are green when the result has no exception and red
 * when it has one. The TSE serial is wrapped in a byte-list view model on its first read.
 */
using CytaNex.Commands.General.Result;
using System.Windows.Media;
using TSE_GUICommon.General;
using TSE_GUICommon.General.ByteList;

namespace TSE_GUICommon.Commands.General.Response
{
    public class AResultVM : ABaseVM, IConvertableViewModel<AResult>
    {
        private ByteListVM mSerialTSE;

        public AResultVM(AResult pModel)
        {
            SetValues(pModel);
        }

        public SolidColorBrush Color { get; set; }
        public ByteListVM SerialTSE
        {
            get
            {
                // The byte list is built once. A later SetValues with a different model keeps the
                // serial that was already built, and with no model the getter returns null.
                if (mSerialTSE == null && Model != null)
                {
                    this.mSerialTSE = new ByteListVM(Model.SerialTSE);
                }
                return mSerialTSE;
            }
            set
            {
                this.mSerialTSE = value;
                ThrowPropertyChangedEvent("SerialTSE");
            }
        }
        public string ExceptionMessage { get; set; }
        public string ReturnValue { get; set; }

        public AResult Model { get; set; }
        public void SetValues(AResult pModel)
        {
            this.Model = pModel;
            // Set before the model check, so a null model or a result without an exception reads
            // "No exception".
            ExceptionMessage = "No exception";
            if (Model != null)
            {
                if (Model.Exception == null)
                {
                    this.Color = new SolidColorBrush(Colors.Green);
                }
                else
                {
                    this.Color = new SolidColorBrush(Colors.Red);
                    ExceptionMessage = Model.Exception.Message;
                }
                ReturnValue = Model.ReturnValue.ToString();
            }
        }


        public AResult ToDataTransferObject()
        {
            return this.Model;
        }
    }

}
