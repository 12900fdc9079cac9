/*
 * Shows the description, manufacturer and version of an InititializeData record as editable
 * properties. SetValues copies the three values from the record into the properties, and each
 * setter raises a change notification. ToDataTransferObject writes the current property values
 * back into that same record and returns it, so edits reach the caller's object.
 */
using System;
using CytaNex.LogMessages.ApplicationData.System;
using TSE_GUICommon.General;

namespace TSE_GUICommon.CertifiedData.Sys.Initialize
{
  public class InitializeVM : CertifiedDataSystemVM, IConvertableViewModel<InititializeData>
  {
    public InitializeVM(InititializeData pModel) : base(pModel)
    {
      SetValues(pModel);
    }


    #region Fields

    private string mDescription;
    private string mManufacturer;
    private string mVersion;

    #endregion // Fields

    #region Properties

    public string Description
    {
      get
      {
        return mDescription;
      }
      set
      {
        mDescription = value;
        ThrowPropertyChangedEvent("Description");
      }
    }

    public string Manufacturer
    {
      get
      {
        return mManufacturer;
      }
      set
      {
        mManufacturer = value;
        ThrowPropertyChangedEvent("Manufacturer");
      }
    }

    public string Version
    {
      get
      {
        return mVersion;
      }
      set
      {
        mVersion = value;
        ThrowPropertyChangedEvent("Version");
      }
    }

    #endregion Properties

    #region IConvertable<InititializeData>

    public InititializeData Model { get; set; }

    /// <summary>
    /// Reads from Model right after assigning it, so a null record throws here.
    /// </summary>
    public void SetValues(InititializeData pModel)
    {
      Model = pModel;
      Description = Model.Description;
      Manufacturer = Model.Manufacturer;
      Version = Model.Version;
    }

    public InititializeData ToDataTransferObject()
    {
      // Writes back in place rather than building a new record.
      Model.Description = Description;
      Model.Version = Version;
      Model.Manufacturer = Manufacturer;
      return Model;
    }

    #endregion IConvertable<InititializeData>
  }
}
