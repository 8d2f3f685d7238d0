/*
 * A command that always runs and shows its parameter, cast to string, in a message box titled with
 * the caption given at construction.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace ControlIntegrationExample
{
    /// <summary>
    /// Shows the SQL text that an optimize button sends.
    /// </summary>
    public class ShowSQLCommand : ICommand
    {
        private readonly string FCaption;

        public ShowSQLCommand(string caption)
        {
            FCaption = caption;
        }

        /// <summary>
        /// Handlers are dropped, since CanExecute never changes its answer.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            MessageBox.Show((string)parameter, FCaption);
        }
    }
}
