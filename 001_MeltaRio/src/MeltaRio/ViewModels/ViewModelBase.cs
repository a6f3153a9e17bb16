/*
 * Base for view models that supplies WPF property-change events through INotifyPropertyChanged and
 * per-property error text through IDataErrorInfo. Derived setters call NotifyPropertyChanged.
 * SetError and RemoveError keep one message per property name, and the indexer and Error read
 * these back.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace MeltaRio.ViewModels
{
    public class ViewModelBase : INotifyPropertyChanged, IDataErrorInfo
    {
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region IDataErrorInfo
        private readonly Dictionary<string, string> errors_ = new Dictionary<string, string>();
        public string Error
        {
            get
            {
                var sb = new StringBuilder();
                // Each stored message is followed by a line break; with messages only for A and B
                // the result is those two lines in key order, and with none it is the empty
                // string.
                foreach (var propertyName in GetErrorPropertyNames())
                {
                    sb.AppendLine(this[propertyName]);
                }
                return sb.ToString();
            }
        }
        public string this[string propertyName] => GetError(propertyName);
        /// <summary>
        /// One message per property: a second SetError for the same name replaces the first.
        /// </summary>
        protected void SetError(string error, [CallerMemberName] string propertyName = "") => errors_[propertyName] = error;
        protected void RemoveError([CallerMemberName] string propertyName = "")
        {
            if (errors_.ContainsKey(propertyName))
            {
                errors_.Remove(propertyName);
            }
        }
        protected string GetError(string propertyName)
        {
            var error = string.Empty;
            // TryGetValue sets error to null on a miss, so an unknown property returns null, not
            // the empty string assigned above.
            errors_.TryGetValue(propertyName, out error);
            return error;
        }
        protected string[] GetErrorPropertyNames()
        {
            return errors_.Keys.ToArray();
        }
        #endregion
    }
}
