/*
 * Turns a NoteList model into bindable view models, one NoteVM per entry. NoteListVM's constructor
 * passes the model to SetValues, which calls SetInvisible for an empty list and otherwise calls
 * SetVisible(true) and adds one NoteVM per key/value entry. ToDataTransferObject returns the
 * stored model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.General.Notes
{
    // für die mehrzahl von NoteVM
    public class NoteListVM:ListVM<NoteVM>,IConvertableViewModel<NoteList>
    {
        public bool AnyItemsExist => AnyItemsExists();
        public NoteListVM(NoteList pModel)
        {
            SetValues(pModel);
        }

        public NoteList Model { get; set; }

        public void SetValues(NoteList pModel)
        {
            // A null model is replaced by an empty NoteList, so Model is never null after this
            // line.
            if (null== pModel) { pModel = new NoteList(); }
            Model = pModel;
            if (null == Model || Model.Count < 1)
            {
                SetInvisible();
                return;
            }

            // Only reached when the list has at least one entry.
            SetVisible(true);

            if (Model != null)
            {
                foreach (var vSender in Model)
                {
                    var vNoteVm= new NoteVM(vSender.Key, vSender.Value);
                    Add(vNoteVm);
                }
            }
        }

        public NoteList ToDataTransferObject()
        {
            // Returns the stored model; strings copied into NoteVM items are not written back to
            // it.
            return Model;
        }
    }

    // für die einzelnen zeilen darunter: zuerst der Name des Senders, danach die Texte der Notes als 'liste' in dem object appended.
    public class NoteVM:ObservableCollection<string>
    {
        public NoteVM(NoteSender pSender, IEnumerable<string> pMessages)
        {
            // The sender is kept only as its ToString text; a null message sequence leaves the
            // collection empty.
            Sender = pSender.ToString();
            if (pMessages != null)
            {
                foreach (var s in pMessages)
                {
                    Add(s);
                }
            }
                
        }
        public string Sender { get; set; }
    }
}
