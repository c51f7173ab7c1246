namespace CalmeFen.Calibration
{
    /// <summary>
    /// How a calibration dialog ends: retry reopens it, next goes on to the second point, flash
    /// commits the record, cancel abandons it (the dialog closed without a choice).
    /// </summary>
    public enum CalibrationExitType
    {
        none,
        retry,
        next,
        flash,
        cancel,
    }
}
