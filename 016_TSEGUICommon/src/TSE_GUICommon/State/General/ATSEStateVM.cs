/*
 * Abstract base for state panels that have a result area and an exception area, both collapsed at
 * construction. SetException switches between the two areas. A null exception shows the result and
 * hides the error, while a non-null one stores its message, shows the error and hides the result.
 * The refresh command is always enabled and delegates to the abstract Refresh of the derived
 * class.
 */
using System;
using System.Windows;
using TSE_GUICommon.General;

namespace TSE_GUICommon.State.General
{
	public abstract class ATSEStateVM : ABaseVM
	{
		#region Constructor

		protected ATSEStateVM()
		{
			ResultVisibility = Visibility.Collapsed;
			ExceptionVisibility = Visibility.Collapsed;
		}

		#endregion

		#region Properties

		private string mException;
		public string Exception
		{
			get {return mException;}
			set {mException = value; ThrowPropertyChangedEvent("Exception");}
		}

		private Visibility mClientListVisibility;
		public Visibility ResultVisibility
		{
			get {return mClientListVisibility;}
			set {mClientListVisibility = value; ThrowPropertyChangedEvent("ResultVisibility");}
		}

		private Visibility mExceptionVisibility;
		public Visibility ExceptionVisibility
		{
			get { return mExceptionVisibility; }
			set { mExceptionVisibility = value; ThrowPropertyChangedEvent("ExceptionVisibility"); }
		}

		#endregion

		public abstract void Refresh();

		protected void SetException(Exception responseException)
		{
			#region Sanity

			// A null exception means success; the last error message stays in Exception but is
			// hidden.
			if (responseException == null)
			{
				ExceptionVisibility = Visibility.Collapsed;
				ResultVisibility = Visibility.Visible;

				return;
			}

			#endregion

			// Only the message text is kept, not the exception object or its stack trace.
			Exception = responseException.Message;

			ExceptionVisibility = Visibility.Visible;
			ResultVisibility = Visibility.Collapsed;
		}

		#region RefreshCommand

		private RelayCommand mRefreshCommand;
		public RelayCommand RefreshCommand
		{
			get
			{
				if (mRefreshCommand == null)
				{
					mRefreshCommand = new RelayCommand(RefreshCommandExecute, RefreshCommandCanExecute);
				}
				return mRefreshCommand;
			}
		}

		private void RefreshCommandExecute(object obj)
		{
			Refresh();
		}

		private bool RefreshCommandCanExecute(object obj)
		{
			return true;
		}

		#endregion
	}
}
