using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.BatteryIndicatorViewModel
{
    /// <summary>
    /// Battery indicator part of the mouse page
    /// </summary>
    public class NewBatteryIndicatorViewModel : ObservableObject
    {
    }
}
