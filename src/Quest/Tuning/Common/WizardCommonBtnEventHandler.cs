namespace Quest.Tuning.Common
{
    /// <summary>
    /// Raised when a button of a common control is clicked.
    /// </summary>
    public delegate void WizardCommonBtnEventHandler();
}
