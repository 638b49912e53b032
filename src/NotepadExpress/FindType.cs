/*
 * Defines two modes that tell searching alone apart from searching with replacement.
 */
namespace NotepadExpress
{
    public enum FindType
    {
        FindOnly,
        FindAndReplace
    }
}
