/*
 * Wraps another ICommand: CanExecute passes straight through. Execute runs the inner command while
 * holding Global.MutexProcessing (created with -1) and a DropStopper on the main window.
 * ExecuteDirect keeps the DropStopper but skips the mutex.
 */
using System;
using System.Windows.Input;

using ACT.Utilities;

namespace MeltaRio.Commands
{
	internal class WrapCommand : ICommand
	{
		private readonly ICommand _command;

		public WrapCommand(ICommand command)
		{
			_command = command;
		}

		// ---------------------------------------

		public event EventHandler CanExecuteChanged 
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public bool CanExecute(object parameter) 
		{
			return _command.CanExecute(parameter);
		}
		
		public void Execute(object parameter)
		{
			var viewModel
				= System.Windows.Application.Current.Properties["MainViewModel"] as ViewModels.MainViewModel;

			//排他を行う
			using (new MutexLockObject(Global.MutexProcessing, -1))
			using (new DropStopper(viewModel.Window))
			{
				// Stacked using blocks dispose in reverse order, so the DropStopper is released
				// before the mutex lock.
				_command.Execute(parameter);
			}
		}

		public void ExecuteDirect(object parameter)
		{
			var viewModel
				= System.Windows.Application.Current.Properties["MainViewModel"] as ViewModels.MainViewModel;

			using (new DropStopper(viewModel.Window))
			{
				_command.Execute(parameter);
			}
		}
	}
}
