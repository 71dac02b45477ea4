/*
 * Two sort orders, ascending and descending, for callers that sort lists.
 */
namespace torraLia
{
	public enum SortDirection { Ascending, Descending }
}
