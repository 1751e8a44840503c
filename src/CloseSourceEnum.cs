/*
 * Lists three close sources: cancel, validate and external.
 */
namespace UIManager
{
    public enum CloseSourceEnum
    {
        CANCEL,
        VALIDATE,
        EXTERNAL,
    }
}
