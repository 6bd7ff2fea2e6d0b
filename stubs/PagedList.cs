// Stand-in for the PagedList package, which is not served here: one page of a query, counted
// and taken in the query, with the paging members that the views read.
using System.Collections.Generic;
using System.Linq;

namespace PagedList
{
    public interface IPagedList<out T> : IEnumerable<T>
    {
        int PageNumber { get; }
        int PageCount { get; }
        bool HasPreviousPage { get; }
        bool HasNextPage { get; }
    }

    public static class PagedListExtensions
    {
        public static IPagedList<T> ToPagedList<T>(this IQueryable<T> source, int pageNumber, int pageSize)
        {
            var page = new Page<T> { PageNumber = pageNumber, PageCount = (source.Count() + pageSize - 1) / pageSize };
            page.AddRange(source.Skip((pageNumber - 1) * pageSize).Take(pageSize));
            return page;
        }

        private class Page<T> : List<T>, IPagedList<T>
        {
            public int PageNumber { get; set; }
            public int PageCount { get; set; }
            public bool HasPreviousPage { get { return PageNumber > 1; } }
            public bool HasNextPage { get { return PageNumber < PageCount; } }
        }
    }
}
