/*
 * Wraps one page of query results with the totals needed for page navigation. CreateAsync runs two
 * asynchronous Entity Framework Core queries, one counting every row and one fetching the page,
 * and then passes both results to the constructor, which derives TotalPages. FilterMetadata and
 * DataTableFilitration only carry paging, sort and filter settings for a grid.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXSAVIO.Model.ViewModel.Shared
{
    public class PaginatedList<T>
    {
        public IReadOnlyCollection<T> Items { get; }
        public int PageNumber { get; }
        public int TotalPages { get; }
        public int TotalCount { get; }

        public PaginatedList(IReadOnlyCollection<T> items, int count, int pageNumber, int pageSize)
        {
            PageNumber = pageNumber;
            // Rounds up, so 45 rows at pageSize 10 give 5 pages and 0 rows give 0 pages. pageSize
            // must be positive.
            TotalPages = (int)Math.Ceiling(count / (double)pageSize);
            TotalCount = count;
            Items = items;
        }

        public bool HasPreviousPage => PageNumber > 1;

        /// <summary>
        /// False on the last page, and also on page 1 when there are no rows.
        /// </summary>
        public bool HasNextPage => PageNumber < TotalPages;

        public static async Task<PaginatedList<T>> CreateAsync(IQueryable<T> source, int pageNumber, int pageSize)
        {
            var count = await source.CountAsync();
            // pageNumber is 1-based, so page 3 with size 10 skips 20 rows. Without an OrderBy in
            // source, the rows that land on each page are not guaranteed to stay the same.
            var items = await source.Skip((pageNumber - 1) * pageSize)
                                    .Take(pageSize)
                                    .ToListAsync();
            return new PaginatedList<T>(items, count, pageNumber, pageSize);
        }

    }
    public class FilterMetadata
    {
        public string Value { get; set; }

        public string MatchMode { get; set; }

        public string Operator { get; set; }

        public string Field { get; set; }
    }

    public class DataTableFilitration
    {
        public int First { get; set; }

        public int Last { get; set; }

        public int Rows { get; set; }

        public int PageNumber { get; set; }

        public string SortField { get; set; }

        public int? SortOrder { get; set; }

        public List<FilterMetadata> Filters { get; set; }
    }
}
