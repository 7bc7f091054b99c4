/*
 * Names three modes (Edit, Filing, RefSelection) for a drop-templates form.
 */
namespace ixvoTra.Common.Outlook
{
    public enum DropTemplatesFormMode
    {
        Edit,
        Filing,
        RefSelection
    }
}
