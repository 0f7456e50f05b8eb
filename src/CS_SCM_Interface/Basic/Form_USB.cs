/*
 * Kinds of USB event, where Unknow is an alias sharing Unknown's value 0.
 */
namespace CS_CommonAPI
{
    public enum USBEventType
    {
        Unknown = 0,
        Unknow = Unknown,
        CreationEvent = 1,
        DeletionEvent = 2,
    }
}
