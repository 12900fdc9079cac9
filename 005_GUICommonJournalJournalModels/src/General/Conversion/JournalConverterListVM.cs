namespace GUI_Common_Journal.JournalModels.General.Conversion
{
  using System.Collections.ObjectModel;
  using Common.ListViewModel;
  using Common_Journal.Converter;
  using Common_Journal.Converter.General;
  using GUI_Common_Journal.JournalModels.General.Model;

  /// <summary>
  /// Liste der Converter 
  /// (pro FiscalDataModel werden alle Konvertierungen gespeichert, von diesem Model in ein anderes)
  /// </summary>
  public class JournalConverterListVM : ListVM<JournalConverterVM>, IConvertableViewModel<JournalConverterList>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="JournalConverterListVM"/> class.
    /// </summary>
    /// <param name="pModel">Model-Instanz, aus der die Liste aufgebaut wird</param>
    public JournalConverterListVM(JournalConverterList pModel)
      : base()
    {
      // Owner is not set by the constructor. The caller has to assign it afterwards.
      SetValues(pModel); // Werte setzen
    }

    /// <summary>
    /// Ruft das Objekt, das Besitzer dieser Liste ist, ab oder legt dieses fest.
    /// </summary>
    public AJournalDataModelVM Owner { get; set; }

    /// <summary>
    /// Ruft die dazugehörige Model-Instanz ab oder legt diese fest.
    /// </summary>
    public JournalConverterList Model { get; set; }

    /// <summary>
    /// Setzt die Values der GUI-Klasse aus den Werten der zur Verfügung gestellten Model Klasse
    /// </summary>
    /// <param name="pModel">Model Klasse, mit deren Werten die GUI-Klasse beschrieben wird</param>
    public void SetValues(JournalConverterList pModel)
    {
      // Null is accepted here and kept as is. The list then stays empty and ToDataTransferObject
      // returns null.
      Model = pModel; //Übernimmt die Übergabeparameter

      //aus den Modell-Objekten die VM-Objekte erzeugen
      Items = new ObservableCollection<JournalConverterVM>();

      // Items is rebuilt as a new collection, so earlier entries are dropped. Calling this again
      // does not add duplicates.
      if (Model != null)
      {
        foreach (AJournalConverter journalConverter in Model)
        {
          // One VM per converter, in the model's order. The target description of each is built
          // only when first read.
          Items.Add(new JournalConverterVM(journalConverter));
        }
      }
    }

    /// <summary>
    /// Liefert die aktuelle View-Model-Instanz als Model-Instanz zurück.
    /// </summary>
    /// <returns>Model-Instanz</returns>
    public JournalConverterList ToDataTransferObject()
    {
      return Model;
    }
  }
}
