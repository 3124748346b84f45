namespace NORVOLOR.Mustang.Common
{
    using System.ComponentModel;

    /// <summary>
    /// A base for objects that tell listeners when a property changes.
    /// </summary>
    public abstract class NotificationBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised when a property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises <see cref="PropertyChanged"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
