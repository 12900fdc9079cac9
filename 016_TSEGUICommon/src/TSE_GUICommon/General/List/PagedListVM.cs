/*
 * Splits a list into pages of ItemsPerPage items and passes the index range of the current page to
 * a subclass through the abstract InitViewModel. Every assignment to CurrentPage reruns
 * SetCurrentPageItems, so the paging commands and SetPageByIndex load items just by changing the
 * page number. TotalItemCount, ItemsPerPage and NumberOfPages must be set before CurrentPage for
 * the range to be right; the constructors and InitPaging keep that order. When paging is disabled
 * or there is at most one page, the full range 0 to TotalItemCount - 1 is passed instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace TSE_GUICommon.General.List {
	public abstract class PagedListVM<T> : ListVM<T> {
		#region Variables
		private RelayCommand mLastPageCommand;
		private RelayCommand mNextPageCommand;
		private int mItemsPerPage;
		private int mNumberOfPages;
		private int mCurrentPage;
		private int mNextPageNumber;
		private int mLastPageNumber;
		private bool mPagingDisabled;
		private ObservableCollection<int> mPages;
		private int mTotalItemCount;
		private RelayCommand mFirstPageCommand;
		private RelayCommand mPageBackCommand;
		#endregion Variables

		/// <summary>
		/// Loads no page; the subclass calls Init once InitViewModel can run. Example: 25 items at
		/// 10 per page gives ceil(2.5) = 3 pages.
		/// </summary>
		protected PagedListVM(int pItemsPerPage, int pTotalCount) : base() {
			TotalItemCount = pTotalCount;
			ItemsPerPage = pItemsPerPage;
			PagingDisabled = false;
			NumberOfPages = CalculateNumberOfPages(TotalItemCount, ItemsPerPage);
		}

		protected void Init() {
			SetCurrentPageItems();
		}

		protected PagedListVM(List<T> pModel, int pItemsPerPage) : base(pModel) {
			ItemsPerPage = pItemsPerPage;
			TotalItemCount = pModel?.Count ?? 0;
			NumberOfPages = CalculateNumberOfPages(TotalItemCount, ItemsPerPage);
			// This setter already runs SetCurrentPageItems. The counts are set above, so
			// InitViewModel receives the first page's item range.
			CurrentPage = 1;
		}

		/// <summary>
		/// Paging is set up later by InitPaging, once the model is known.
		/// </summary>
		protected PagedListVM() : base() {
		}

		/// <summary>
		/// Counts the model's items for InitPaging; by default the TotalItemCount set so far.
		/// </summary>
		protected virtual int GetTotalItemCount() {
			return TotalItemCount;
		}

		/// <summary>
		/// Recounts the items through GetTotalItemCount, rebuilds the pages and loads page 1.
		/// </summary>
		protected void InitPaging(int pItemsPerPage) {
			ItemsPerPage = pItemsPerPage;
			TotalItemCount = GetTotalItemCount();
			NumberOfPages = CalculateNumberOfPages(TotalItemCount, ItemsPerPage);
			// Clearing Pages makes its getter rebuild the numbers 1..NumberOfPages on the next
			// read.
			Pages = null;
			CurrentPage = 1;
		}

		#region Properties
		public int TotalItemCount {
			get => mTotalItemCount;
			set {
				mTotalItemCount = value;
				ThrowPropertyChangedEvent(nameof(TotalItemCount));
			}
		}

		public int ItemsPerPage {
			get => mItemsPerPage;
			set {
				mItemsPerPage = value;
				ThrowPropertyChangedEvent(nameof(ItemsPerPage));
			}
		}

		public int NumberOfPages {
			get => mNumberOfPages;
			set {
				mNumberOfPages = value;
				ThrowPropertyChangedEvent(nameof(NumberOfPages));
			}
		}

		/// <summary>
		/// Built once, on first read; a later change to NumberOfPages shows up here only after
		/// Pages is set to null.
		/// </summary>
		public ObservableCollection<int> Pages {
			get {
				if (mPages == null) {
					mPages = new ObservableCollection<int>();

					for (int i = 1; i <= NumberOfPages; i++) {
						mPages.Add(i);
					}
				}
				return mPages;
			}
			set {
				mPages = value;
				ThrowPropertyChangedEvent(nameof(Pages));
			}
		}

		/// <summary>
		/// Values of 0 or less become 1; no upper bound is applied. Every set reloads the page
		/// items, even for the current page, and the property change follows the reload.
		/// </summary>
		public int CurrentPage {
			get {
				if (mCurrentPage <= 0) {
					mCurrentPage = 1;
				}
				return mCurrentPage;
			}
			set {
				if (value <= 0) {
					value = 1;
				}
				mCurrentPage = value;
				SetCurrentPageItems();
				ThrowPropertyChangedEvent(nameof(CurrentPage));
			}
		}

		public int LastPageNumber {
			get => mLastPageNumber;
			set {
				mLastPageNumber = value;
				ThrowPropertyChangedEvent(nameof(LastPageNumber));
			}
		}

		public int NextPageNumber {
			get => mNextPageNumber;
			set {
				mNextPageNumber = value;
				ThrowPropertyChangedEvent(nameof(NextPageNumber));
			}
		}

		public bool PagingDisabled {
			get => mPagingDisabled;
			set {
				mPagingDisabled = value;
				ThrowPropertyChangedEvent(nameof(PagingDisabled));
			}
		}

		public RelayCommand PageForwardCommand {
			get {
				if (mNextPageCommand == null) {
					mNextPageCommand = new RelayCommand(PageForwardCommandExecute, PageForwardCommandCanExecute);
				}
				return mNextPageCommand;
			}
		}

		/// <summary>
		/// The command parameter is read as a page step. Example: parameter "2" on page 3 of 4
		/// gives 5 &gt; 4, so the command is disabled.
		/// </summary>
		private bool PageForwardCommandCanExecute(object pObj) {
			int numOfPages = 1;
			if (pObj != null) {
				numOfPages = int.Parse(pObj.ToString());
			}
			return CurrentPage + numOfPages <= NumberOfPages; 
		}

		private void PageForwardCommandExecute(object pObj) {
			int numOfPages = 1;
			if (pObj != null) {
				numOfPages = int.Parse(pObj.ToString());
			}
			CurrentPage += numOfPages;
		}

		public RelayCommand LastPageCommand {
			get {
				if (mLastPageCommand == null) {
					mLastPageCommand = new RelayCommand(LastPageCommandExecute, LastPageCommandCanExecute);
				}
				return mLastPageCommand;
			}
		}

		/// <summary>
		/// Jumps to the last entry of Pages rather than to NumberOfPages.
		/// </summary>
		private void LastPageCommandExecute(object pObj) {
			if (Pages != null && Pages.Count > 0) {
				CurrentPage = Pages[Pages.Count - 1];
			}
		}

		private bool LastPageCommandCanExecute(object pObj) {
			return Pages != null && Pages.Count > 0 && Pages[Pages.Count - 1] != CurrentPage;
		}

		public RelayCommand FirstPageCommand {
			get {
				if (mFirstPageCommand == null) {
					mFirstPageCommand = new RelayCommand(FirstPageCommandExecute, FirstPageCommandCanExecute);
				}
				return mFirstPageCommand;
			}
		}

		private void FirstPageCommandExecute(object pObj) {
			CurrentPage = 1;
		}

		private bool FirstPageCommandCanExecute(object pObj) {
			return Pages != null && Pages.Count > 0 && CurrentPage != 1;
		}

		public RelayCommand PageBackCommand {
			get {
				if (mPageBackCommand == null) {
					mPageBackCommand = new RelayCommand(PageBackCommandExecute, PageBackCommandCanExecute);
				}
				return mPageBackCommand;
			}
		}

		private void PageBackCommandExecute(object pObj) {
			int numOfPages = 1;
			if (pObj != null) {
				numOfPages = int.Parse(pObj.ToString());
			}
			CurrentPage -= numOfPages;
		}

		/// <summary>
		/// Example: from page 3 a step of 2 is allowed (to page 1); from page 2 it is not.
		/// </summary>
		private bool PageBackCommandCanExecute(object pObj) {
			int numOfPages = 1;
			if (pObj != null) {
				numOfPages = int.Parse(pObj.ToString());
			}
			return CurrentPage > numOfPages;
		}

		#endregion Properties

		#region MethodsPaging
		/// <summary>
		/// Takes an index into the whole list, switches to its page, then turns it into a position
		/// within the page. With 10 per page, index 23 sets page 3 and selects index 3. It is
		/// declared without override, so calls made through the base class, such as SelectFirstItem
		/// and ReSelectSelectedItem, use the unpaged version.
		/// </summary>
		public void SelectItemByIndex(int pIndex) {
			SetPageByIndex(pIndex);
			int shortIndex = (PagingDisabled || NumberOfPages <= 1) ? pIndex : pIndex % ItemsPerPage;
			base.SelectItemByIndex(shortIndex);
		}

		public void ResetPaging() {
			SetCurrentPageItems();
		}

		/// <summary>
		/// Makes every ABaseVM item visible and sets the flag without reloading; the full range
		/// reaches InitViewModel on the next SetCurrentPageItems.
		/// </summary>
		public void DisablePaging() {
			SetVisibilityToAll(Visibility.Visible);
			PagingDisabled = true;
		}

		public void EnablePaging() {
			PagingDisabled = false;
			SetCurrentPageItems();
		}

		public void SetPageByIndex(int pIndex) {
			int page = GetPageNumberByIndex(pIndex);
			CurrentPage = page;
		}

		/// <summary>
		/// A zero ItemsPerPage is raised to 1 first. Example: page 3, 10 per page, 25 items gives
		/// start 20 and end min(29, 24) = 24.
		/// </summary>
		protected void SetCurrentPageItems() {
			#region Check if not paged
			if (ItemsPerPage == 0) {
				ItemsPerPage = 1;
			}

			if (PagingDisabled || NumberOfPages <= 1) {
				SetAllItemsToCurrentPageItems();
				return;
			}
			#endregion Check if not paged

			int startIndex = (CurrentPage - 1) * ItemsPerPage;
			int endIndex = GetMaxEndIndex(startIndex, TotalItemCount);

			InitViewModel(startIndex, endIndex);
		}

		protected abstract void InitViewModel(int pStartIndex, int pEndIndex);

		/// <summary>
		/// Caps the end at the last valid index. With 0 items this returns -1, so the range is
		/// empty.
		/// </summary>
		private int GetMaxEndIndex(int pStartIndex, int pNumberIfItems) {
			int endIndex = pStartIndex + ItemsPerPage - 1;
			if (endIndex > pNumberIfItems - 1) {
				return pNumberIfItems - 1;
			}
			return endIndex;
		}

		private bool ItemExistsByIndex(int pEndIndex) {
			if (Items != null) {
				if (Items.Count < 1 && pEndIndex >= 0) {
					return false;
				}
				return Items.Count - 1 >= pEndIndex;
			}
			return false;
		}

		/// <summary>
		/// With no items this passes 0 and -1, an empty range.
		/// </summary>
		private void SetAllItemsToCurrentPageItems() {
			InitViewModel(0, TotalItemCount - 1);
		}

		private void SetVisibilityToAll(Visibility pVisible) {
			foreach (T obj in Items) {
				if (obj is ABaseVM) {
					(obj as ABaseVM).VMVisibility = pVisible;
				}
			}
		}

		/// <summary>
		/// Uses floating division so a partial last page counts: 21 items at 10 per page gives 3.
		/// With 0 items the result is 0 pages.
		/// </summary>
		private static int CalculateNumberOfPages(int pItemCount, int pItemsPerPage) {
			return (int)Math.Ceiling((double)pItemCount / (double)pItemsPerPage);
		}
		#endregion MethodsPaging

		#region MethodsGetIndexViaPageNumber
		/// <summary>
		/// Integer division makes pages 1-based. At 10 per page, index 9 is on page 1 and index 10
		/// is on page 2.
		/// </summary>
		private int GetPageNumberByIndex(int pIndex) {
			return pIndex / ItemsPerPage + 1;
		}

		private int GetIndexByItem(T pItem) {
			int index = 0;
			if (Items != null) {
				index = Items.IndexOf(pItem);
			}
			return index;
		}
		#endregion MethodsGetIndexViaPageNumber
	}
}
