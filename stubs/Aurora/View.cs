// Stand-in for the host framework's view helpers (namespace Aurora.View), which is not to be had.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Aurora.View
{
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores the value and notifies, only when it differs from the field's.
        /// </summary>
        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            NotifyPropertyChanged(propertyName);
        }
    }

    public class DelegateCommand : ICommand
    {
        readonly Action<object> _Execute;

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public DelegateCommand(Action<object> execute)
        {
            _Execute = execute;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _Execute(parameter);
        }
    }
}
