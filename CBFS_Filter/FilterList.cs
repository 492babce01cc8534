/*
 * Holds a single public _LIST_ENTRY list head, left at its default.
 */
namespace CBFS_Filter
{
    internal class FilterList
    {
        public _LIST_ENTRY mListHead;

        public FilterList()
        {
        }
    }
}
