namespace IXLENIX.Morfis.Bll
{
    using Microsoft.Office.Interop.Excel;
    using IXLENIX.Morfis.Dal;

    public enum MessageType
    {
        Information,
        Error
    }

    /// <summary>
    /// Both handlers share one signature and differ only in which event raises them.
    /// </summary>
    public delegate void ProcessErrorEventHandler(object sender, ProcessBookEventArg e);

    public delegate void ProcessEventHandler(object sender, ProcessBookEventArg e);
}
