namespace Ixtelin.Synapse3.Model
{
    /// <summary>
    /// Calibration part of the mouse page
    /// </summary>
    public class CalibrationModel
    {
    }
}
