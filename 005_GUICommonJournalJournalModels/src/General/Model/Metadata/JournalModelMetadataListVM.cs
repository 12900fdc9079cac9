namespace GUI_Common_Journal.JournalModels.General.Model.Metadata
{
  using System.Windows;
  using Common.ListViewModel;
  using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;

  /// <summary>
  /// GUI-Repräsentation der <see cref="JournalModelMetadataList"/>
  /// </summary>
  public class JournalModelMetadataListVM : ListVM<JournalModelMetadataVM>, IConvertableViewModel<JournalModelMetadataList>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="JournalModelMetadataListVM"/> class.
    /// </summary>
    /// <param name="pModel">Model-Instanz, aus der die Liste aufgebaut wird</param>
    public JournalModelMetadataListVM(JournalModelMetadataList pModel)
      : base()
    {
      SetValues(pModel);
    }

    /// <summary>
    /// Ruft die dazugehörige Model-Instanz ab oder legt diese fest.
    /// </summary>
    public JournalModelMetadataList Model { get; set; }

    /// <summary>
    /// Setzt die Values der GUI-Klasse aus den Werten der zur Verfügung gestellten Model Klasse
    /// </summary>
    /// <param name="pModel">Model Klasse, mit deren Werten die GUI-Klasse beschrieben wird</param>
    public void SetValues(JournalModelMetadataList pModel)
    {
      // A null model is replaced by an empty list, so Model is never null after this and
      // ToDataTransferObject never returns null.
      if (pModel == null)
      {
        pModel = new JournalModelMetadataList();
      }

      Model = pModel;

      //aus den Modell-Objekten die VM-Objekte erzeugen
      foreach (JournalDataModelMetadata journalDataModelMetadata in Model)
      {
        // One VM is created per metadata entry, in the model's order.
        JournalModelMetadataVM vm = new JournalModelMetadataVM(journalDataModelMetadata);
        Add(vm);
      }
    }

    /// <summary>
    /// Liefert die aktuelle View-Model-Instanz als Model-Instanz zurück.
    /// </summary>
    /// <returns>Model-Instanz</returns>
    public JournalModelMetadataList ToDataTransferObject()
    {
      return Model;
    }

    #region Hilfsmethoden
    
    /// <summary>
    /// Liefert die Metadaten zum übergebenen Datenmodell
    /// </summary>
    /// <param name="standardJournal">Gesuchtes Datenmodell</param>
    /// <returns>Metadaten oder null, falls nicht gefunden</returns>
    public JournalDataModelMetadata GetByEnum(Common_Journal.General.Enumerals.FiscalDataModel standardJournal)
    {
      foreach (JournalModelMetadataVM jmmVM in Items)
      {
        // Null entries and entries without a model are skipped. If several entries share the same
        // Name, the first one in list order is returned.
        if (jmmVM != null && jmmVM.Model != null && jmmVM.Model.Name == standardJournal)
        {
          return jmmVM.Model;
        }
      }
      // Reached when there is no match, which includes an empty list.
      return null;
    }

    /// <summary>
    /// Setzt die Sichtbarkeit der Formatauswahl bei allen Elementen
    /// auf den übergebenen Wert
    /// </summary>
    /// <param name="collapsed">Sichtbarkeit</param>
    public void SetFileFormatSelectionVisibility(Visibility collapsed)
    {
      // Every item gets the same value, whether it hides or shows the choice, despite the
      // parameter name.
      if (Items != null)
      {
        foreach (JournalModelMetadataVM jmmVM in Items)
        {
          jmmVM.SupportedDataFormatsVisibility = collapsed;
        }
      }
    }
    #endregion
  }
}
