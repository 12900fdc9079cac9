/*
 * Checks the paging view model base in two setups. One subclass supplies its own item count and
 * calls InitPaging. The other passes its list and page size to the base constructor and reads
 * items back through Model. In both, InitViewModel gets an inclusive start and end index and
 * refills Items from the backing list. The tests assert page numbering, the first page loaded at
 * construction, moving to the last page, and selecting by global index once paging is switched
 * off.
 */
using System.Collections.Generic;
using System.Linq;
using TSE_GUICommon.General.List;
using Xunit;

namespace TSEGUI.Tests
{
    public class PagedListTests
    {
        /// <summary>
        /// A list paged the way the journal lists are: the count comes from the model.
        /// </summary>
        private sealed class NumberPages : PagedListVM<int>
        {
            /// <summary>
            /// Backing store, read by GetTotalItemCount and InitViewModel and never changed after
            /// construction.
            /// </summary>
            private readonly List<int> mNumbers;

            public NumberPages(List<int> pNumbers, int pPerPage)
            {
                mNumbers = pNumbers;
                // Called only after mNumbers is assigned, because the overrides that paging relies
                // on read it.
                InitPaging(pPerPage);
            }

            protected override int GetTotalItemCount() => mNumbers.Count;

            protected override void InitViewModel(int pStartIndex, int pEndIndex)
            {
                Items.Clear();
                // The end index is inclusive, hence <=. For the last page of 25 items at 10 per
                // page the range is 20..24, which is five items.
                for (int i = pStartIndex; i <= pEndIndex; i++)
                {
                    Add(mNumbers[i]);
                }
            }
        }

        [Fact]
        public void InitPaging_CountsPagesAndLoadsThemOneByOne()
        {
            NumberPages list = new NumberPages(Enumerable.Range(0, 25).ToList(), 10);
            // 25 items at 10 per page gives ceiling(25 / 10) = 3 pages, numbered from 1.
            Assert.Equal(new[] { 1, 2, 3 }, list.Pages);
            Assert.Equal(Enumerable.Range(0, 10), list.Items);

            list.LastPageCommand.Execute(null);
            Assert.Equal(Enumerable.Range(20, 5), list.Items);
            // Once on the last page there is no further page, so forward paging is unavailable.
            Assert.False(list.PageForwardCommand.CanExecute(null));
        }

        /// <summary>
        /// A list handed its items and page size at construction, as the row lists' second
        /// constructors do.
        /// </summary>
        private sealed class ModelPages : PagedListVM<int>
        {
            public ModelPages(List<int> pNumbers, int pPerPage) : base(pNumbers, pPerPage) { }

            protected override void InitViewModel(int pStartIndex, int pEndIndex)
            {
                Items.Clear();
                for (int i = pStartIndex; i <= pEndIndex; i++)
                {
                    // Model is the list handed to the base constructor, so no field of its own is
                    // needed.
                    Add(Model[i]);
                }
            }
        }

        [Fact]
        public void ModelConstructorPagesAndSelectsByGlobalIndexWithPagingDisabled()
        {
            ModelPages list = new ModelPages(Enumerable.Range(0, 25).ToList(), 10);
            Assert.Equal(new[] { 1, 2, 3 }, list.Pages);
            Assert.Equal(Enumerable.Range(0, 10), list.Items);

            // With paging off, Items holds all 25 numbers, so global index 15 is selectable. Since
            // each value equals its index, the selected item is 15.
            list.DisablePaging();
            list.SelectItemByIndex(15);
            Assert.Equal(25, list.Items.Count);
            Assert.Equal(15, list.SelectedItem);
        }
    }
}
