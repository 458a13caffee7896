/*
 * Wraps an ICommand for a control and caches whether it can run. The cached value is recalculated
 * when the command or parameter is replaced, or when the command raises CanExecuteChanged, and
 * each change of that value is forwarded through the connector's own CanExecuteChanged event. A
 * set CommandParameter always wins over the parameter the caller passes in.
 */
using System;
using System.Windows.Input;

namespace DevExpress.Maui.Core.Internal {
    public class DXCommandConnector {
        ICommand command;
        public ICommand Command {
            get { return command; }
            set { SetPropertyHelper.Set(ref command, value, OnCommandChanged); }
        }
        object commandParameter;
        public object CommandParameter {
            get { return commandParameter; }
            set { SetPropertyHelper.Set(ref commandParameter, value, OnCommandParameterChanged); }
        }
        /// <summary>
        /// Starts as true, and stays true whenever no command is set.
        /// </summary>
        bool canExecute = true;
        public bool CanExecute {
            get { return canExecute; }
            private set { SetPropertyHelper.Set(ref canExecute, value, OnCanExecuteChanged); }
        }
        public event Action CanExecuteChanged;
        public DXCommandConnector(Action canExecuteChanged) {
            CanExecuteChanged += canExecuteChanged;
        }
        public void UpdateCanExecute(object parameter) {
            if(Command == null) {
                CanExecute = true;
                return;
            }
            // Recalculations triggered internally pass null, so they rely on CommandParameter
            // alone.
            CanExecute = Command.CanExecute(CommandParameter ?? parameter);
        }
        /// <summary>
        /// By default the check is redone with this call's parameter first; with updateCanExecute
        /// false, the last cached result decides.
        /// </summary>
        public void Execute(object parameter, bool updateCanExecute = true) {
            if(updateCanExecute)
                UpdateCanExecute(parameter);
            if(CanExecute)
                Command?.Execute(CommandParameter ?? parameter);
        }
        void OnCanExecuteChanged() {
            CanExecuteChanged?.Invoke();
        }
        /// <summary>
        /// Moves the CanExecuteChanged subscription from the old command to the new one, so only
        /// the current command can trigger recalculation.
        /// </summary>
        void OnCommandChanged(ICommand oldValue, ICommand newValue) {
            if(oldValue != null)
                oldValue.CanExecuteChanged -= OnCommandCanExecuteChanged;
            if(newValue != null)
                newValue.CanExecuteChanged += OnCommandCanExecuteChanged;
            UpdateCanExecute(null);
        }
        void OnCommandParameterChanged() {
            UpdateCanExecute(null);
        }
        void OnCommandCanExecuteChanged(object sender, EventArgs e) {
            UpdateCanExecute(null);
        }
    }
}
