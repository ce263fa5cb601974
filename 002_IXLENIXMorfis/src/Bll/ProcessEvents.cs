/*
 * Defines a two-value message kind and two event handler signatures that carry ProcessBookEventArg
 * data.
 */
namespace IXLENIX.Morfis.Bll
{
    public enum MessageType
    {
        Information,
        Error
    }

    public delegate void ProcessErrorEventHandler(object sender, ProcessBookEventArg e);

    public delegate void ProcessEventHandler(object sender, ProcessBookEventArg e);
}
