// Namespaces that using lines of the first commit name but that hold no type of this assembly
// (left over from other versions); declared empty here so those using lines compile unchanged.
namespace GUI_Common_Journal.Behaviors.UI { }
namespace GUI_Common_Journal.Common.Dispatcher { }
namespace GUI_Common_Journal.InputQueue { }
namespace GUI_Common_Journal.Interfaces { }
namespace GUI_Common_Journal.JournalModels.Cashregister.Finish { }
namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Interpretation { }
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Printing { }
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.ReceiptTable { }
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Plu.Cookmessages { }
namespace GUI_Common_Journal.JournalModels.Common { }
namespace GUI_Common_Journal.JournalModels.Customer.ReportListing { }
namespace GUI_Common_Journal.JournalModels.IDEADescriptionStandard.General.Table { }
namespace GUI_Common_Journal.JournalModels.JournalElements { }
namespace GUI_Common_Journal.JournalModels.JournalFiles { }
namespace GUI_Common_Journal.JournalModels.ReceiptPool.Model { }
namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Product { }
namespace GUI_Common_Journal.JournalModels.UFCE.Model.List { }
namespace GUI_Common_Journal.Localisations { }
namespace GUI_Common_Journal.Printing.ReceiptPrinting.Creator.Part { }
namespace GUI_Common_Journal.SATabView { }
namespace GUI_Common_Journal.Storage.Remote.FTP.Login { }
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.ReceiptTable.Additional { }
namespace GUI_Common_Journal.JournalModels.Common.Configuration.ViewConfiguration.ReportRowView { }
namespace GUI_Common_Journal.JournalModels.Common.ListViewModel { }
namespace GUI_Common_Journal.Common.ReceiptPrint { }
