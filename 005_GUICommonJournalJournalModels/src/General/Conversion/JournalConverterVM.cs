namespace GUI_Common_Journal.JournalModels.General.Conversion
{
  using Common_Journal.Converter.General;
  using GUI_Common_Journal.Common;
  using GUI_Common_Journal.JournalModels.General.Model.Metadata;

  /// <summary>
  /// Repräsentiert einen Konverter für ein <see cref="Common_Journal.Converter.General.AJournalConverter"/>
  /// </summary>
  public class JournalConverterVM : ABaseVM, IConvertableViewModel<AJournalConverter>
  {
    /// <summary>
    /// Die Beschreibung das Ziel der Konvertierung
    /// </summary>
    private JournalModelMetadataVM mTargetDescription;

    /// <summary>
    /// Initializes a new instance of the <see cref="JournalConverterVM"/> class.
    /// </summary>
    /// <param name="pModel">Zugrundeliegender Konverter</param>
    public JournalConverterVM(AJournalConverter pModel)
    {
      SetValues(pModel);
    }

    /// <summary>
    /// Beschreibung des Zielformats
    /// </summary>
    public JournalModelMetadataVM TargetDescription
    {
      get
      {
        // This is built lazily on first read and then cached. If Model is replaced later, the
        // cached description still refers to the old target until it is set to null.
        if (mTargetDescription == null && Model != null)
        {
          // Building it here raises no change notification. Only the setter notifies.
          mTargetDescription = new JournalModelMetadataVM(Model.TargetModel);
        }

        return mTargetDescription;
      }
      set
      {
        // Setting null makes the next read rebuild the description from Model.TargetModel, if
        // Model is present.
        mTargetDescription = value;
        ThrowPropertyChangedEvent("TargetDescription");
      }
    }

    /// <summary>
    /// Ruft die dazugehörige Model-Instanz ab oder legt diese fest.
    /// </summary>
    public AJournalConverter Model { get; set; }

    /// <summary>
    /// Setzt die Werte der VM-Instanz aus der ihr zugrundeliegenden Model-Instanz.
    /// </summary>
    /// <param name="pModel">Zugrundeliegender Konverter</param>
    public void SetValues(AJournalConverter pModel)
    {
      // The cached target description is not reset here, so it can still describe the previous
      // converter.
      Model = pModel;
    }

    /// <summary>
    /// Liefert die aktuelle View-Model-Instanz als Model-Instanz zurück.
    /// </summary>
    /// <returns><see cref="AJournalConverter"/></returns>
    public AJournalConverter ToDataTransferObject()
    {
      return Model;
    }
  }
}
