namespace Dorvotra.UI
{
    /// <summary>
    /// Kind of UI event handed to every OnDoAction.
    /// </summary>
    public enum UIEventType
    {
        Click,
    }
}
