// The view-model base types (ABaseVM, IConvertableViewModel, RelayCommand, ListVM, PagedListVM,
// EnumSelectionVM) exist once, in TSE_GUICommon.General (TSE_GUICommon assembly). The files here name them
// through GUI_Common_Journal.Common, .Common.ListViewModel and .Common.EnumSelection.
global using TSE_GUICommon.General;
global using TSE_GUICommon.General.List;
global using TSE_GUICommon.General.EnumSelection;

namespace GUI_Common_Journal.Common.ListViewModel { }
namespace GUI_Common_Journal.Common.EnumSelection { }
