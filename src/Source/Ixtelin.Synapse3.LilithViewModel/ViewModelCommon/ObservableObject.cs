using System.ComponentModel;

namespace Ixtelin.Synapse3.ViewModelCommon
{
    /// <summary>
    /// Base of the view models, it tells the view when a property changes
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method responsible for raise property changed event
        /// </summary>
        /// <param name="propertyName">name of the changed property</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, nothing happens. propertyName must match the property exactly,
            // or bound views won't refresh.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
