/*
 * Thin wrapper that stores an InitializationInformation model unchanged and hands back the same
 * instance; it has no null handling, so Model may be null.
 */
using System.Windows;
using CytaNex.Commands.BaseCommands.Initiliaze;
using CytaNex.State;
using TSE_GUICommon.General;
using TSE_GUICommon.State.General;

namespace TSE_GUICommon.State.InitInfo
{
	public class InitInfoVM : ABaseVM, IConvertableViewModel<InitializationInformation>
	{
		#region Constructors

		public InitInfoVM(InitializationInformation initInfo)
		{
			SetValues(initInfo);
		}

		#endregion

		#region Properties

		public InitializationInformation Model { get; set; }

		public void SetValues(InitializationInformation pModel)
		{
			Model = pModel;
		}

		public InitializationInformation ToDataTransferObject()
		{
			return Model;
		}

		#endregion
	}
}
