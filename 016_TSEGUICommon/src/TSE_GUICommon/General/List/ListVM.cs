/*
 * Holds a list of items for WPF data binding and tracks one selected item, with commands to move,
 * remove and step through the selection. The Items getter builds the collection on first read by
 * copying Model, and at that point subscribes ItemsChangedHandler, so later adds, removes and
 * moves refresh the caption, the no-items text visibility and ItemCount and raise
 * ItemCountChanged. Setting SelectedItem updates ItemSelectedVisibility and AnyItemSelected,
 * raises a property change and, unless PreventChangeEvent is set, raises SelectedItemChanged with
 * the old and new item. The command can-execute checks read AnyItemSelected and the selected
 * item's position in Items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace TSE_GUICommon.General.List {
	public class ListVM<T> : ABaseVM, IConvertableViewModel<List<T>> { 
		#region Variables
		/// <summary>
		/// Backing field for Items; stays null until the Items getter builds it from Model or a
		/// caller assigns it.
		/// </summary>
		private ObservableCollection<T> mItems;

		private string mListCaption;

		private bool mCaptionIsEditable;

		private T mSelectedItem;
		private const bool SKIP_INVISIBLE_ELEMENTS = true;

		private long mListID;
		/// <summary>
		/// When true, the SelectedItem setter skips SelectedItemChanged; SelectItem sets it for a
		/// single assignment and clears it right after.
		/// </summary>
		private bool PreventChangeEvent { get; set; }

		/// <summary>
		/// Reading Items inside SetVisibilities builds the collection here, and Model is still
		/// null, so it starts empty. The handler wiring makes the items and no-items visibilities
		/// follow every later count change.
		/// </summary>
		public ListVM() : base() {
			PreventChangeEvent = false;
			SetVisibilities();
			ItemCountChanged += ItemCountChangedHandler;
			ItemSelectedVisibility = Visibility.Collapsed;
		}


		private void ItemCountChangedHandler(object pSender, ItemCountChangedEventArgs pArgs) {
			SetVisibilities();
		}

		/// <summary>
		/// Does not chain to the parameterless constructor, so ItemCountChanged is not wired to
		/// SetVisibilities and the visibility properties keep their defaults.
		/// </summary>
		public ListVM(List<T> pModel) {
			SetValues(pModel);
		}

		/// <summary>
		/// The caption is assigned after this() because building Items in that constructor already
		/// set a caption through SetListCaption.
		/// </summary>
		protected ListVM(string pCaption) : this() {
			ListCaption = pCaption; 
		}

		private void SetVisibilities() {
			if (Items != null && Items.Count > 0) {
				NoItemsTextVisibility = Visibility.Collapsed;
				ItemsVisibility = Visibility.Visible;
			} else {
				NoItemsTextVisibility = Visibility.Visible;
				ItemsVisibility = Visibility.Collapsed;
			}
		}


		protected ListVM(string pViewModelList, ObservableCollection<T> pSelectableItems) : this() {
			ListCaption = pViewModelList;
			Items = pSelectableItems;
		}

		#endregion Variables

		#region Methods

		/// <summary>
		/// On an empty list GetLastItem returns default, so this clears the selection.
		/// </summary>
		protected void SelectLastItem() {
			T item = GetLastItem();
			SelectItem(item);
		}

		/// <summary>
		/// Clears the selection and then sets it again at the same index, so bindings and
		/// SelectedItemChanged see a fresh change. If the selected item is no longer in Items,
		/// IndexOf gives -1 and the indexer throws; the catch swallows it and the selection stays
		/// cleared.
		/// </summary>
		public void ReSelectSelectedItem() {
			if (Items == null) {
				return;
			}

			try {
				int selectedIndex = Items.IndexOf(SelectedItem);
				DeSelectItem();
				SelectItemByIndex(selectedIndex);
			} catch (Exception) { }
		}

		/// <summary>
		/// PropertyChanged for SelectedItem is raised by the setter and again here.
		/// pPreventChangedEventOnce suppresses only SelectedItemChanged, and only for this one
		/// assignment.
		/// </summary>
		public void SelectItem(T pItem, bool pPreventChangedEventOnce = false) {
			PreventChangeEvent = pPreventChangedEventOnce;
			SelectedItem = pItem;
			PreventChangeEvent = false;
			ThrowPropertyChangedEvent(nameof(SelectedItem));
		}

		public void SelectFirstItem() {
			if (Items.Count > 0) {
				SelectItemByIndex(0);
			}
		}
		/// <summary>
		/// Indexes at or past Count are ignored, and SelectedIndex is updated only when an item was
		/// actually selected.
		/// </summary>
		public void SelectItemByIndex(int pIndex) {
			if (Items != null && Items.Count > pIndex) {
				SelectItem(Items[pIndex]);
				SelectedIndex = pIndex;
			}
		}


		/// <summary>
		/// Goes through the setter, so AnyItemSelected becomes false and SelectedItemChanged is
		/// raised with a default new item.
		/// </summary>
		public void DeSelectItem() {
			SelectedItem = default;
		}


		/// <summary>
		/// With no selection, index 0 is chosen. If the item reached is a hidden ABaseVM, the
		/// method recurses while an earlier item exists, and otherwise falls back to the first
		/// item. Example: selection at 3 with item 2 hidden selects 2, then recurses and selects 1.
		/// </summary>
		public void SelectPreviousItem() {
			int prevItemIndex = 0;
			if (SelectedItem != null) {
				prevItemIndex = Items.IndexOf(SelectedItem) - 1;
			}

			if (prevItemIndex >= 0) {
				SelectedItem = Items[prevItemIndex];
			}

			if (SelectedItem is ABaseVM) {
				if (!(SelectedItem as ABaseVM).IsVisible()) {
					if (SelectPreviousItemCommandCanExecute(null)) {
						SelectPreviousItem();
					} else {
						SelectFirstItem();
					}
				}
			}
		}

		/// <summary>
		/// Starts at index 0 when nothing is selected, otherwise one past the selection. Hidden
		/// ABaseVM items are skipped by recursion while the selection is not last. When the hidden
		/// item is last, the selection wraps to the first item.
		/// </summary>
		public void SelectNextItem() {
			int nextItemIndex = 0;
			if (SelectedItem != null) {
				nextItemIndex = Items.IndexOf(SelectedItem) + 1;
			}
			SelectedItem = Items[nextItemIndex];
			if (SelectedItem is ABaseVM) {
				if (!(SelectedItem as ABaseVM).IsVisible()) {
					if (SelectNextItemCommandCanExecute(null)) {
						SelectNextItem();
					} else {
						SelectFirstItem();
					}
				}
			}
		}
		public void Add(T pItem) {
			if (Items == null) {
				Items = new ObservableCollection<T>();
			}
			Items.Add(pItem); 
		}

		/// <summary>
		/// Null is ignored. Removing an item not in Items leaves the collection unchanged.
		/// </summary>
		public void Remove(T pItem) {
			if (pItem == null) {
				return;
			} 

			if (Items != null && Items.Count > 0) {
				Items.Remove(pItem);
			}
		}

		/// <summary>
		/// The removal raises CollectionChanged before the selection is cleared.
		/// </summary>
		public void RemoveSelectedItem() {
			Remove(SelectedItem);
			DeSelectItem();
		}

		/// <summary>
		/// Runs whenever the Items getter builds the collection and on every collection change, so
		/// a caption assigned through ListCaption is overwritten by the next change unless a
		/// subclass overrides this. For T = string it gives "Liste: System.String".
		/// </summary>
		protected virtual void SetListCaption() {
			ListCaption = "Liste: " + typeof(T)?.ToString();
		}

		public void Clear() {
			if (Items != null) {
				Items.Clear();
			}
		}

		public T GetFirstItem() {
			return GetItemByIndex(0);
		}

		/// <summary>
		/// On an empty list the index is -1, and GetItemByIndex returns default without indexing.
		/// </summary>
		public T GetLastItem() {
			return GetItemByIndex(Items.Count - 1);
		}

		/// <summary>
		/// Count &gt;= pI + 1 means pI is below Count. With Count 3, pI 2 returns the third item
		/// and pI 3 returns default.
		/// </summary>
		protected T GetItemByIndex(int pI) {
			T obj = default;
			if (Items != null && Items.Count > 0) {
				if (Items.Count >= pI + 1) {
					obj = Items[pI];
				}
			}
			return obj;
		}

		public bool AnyItemsExists() {
			return Items != null && Items.Count > 0;
		}
		#endregion Methods

		#region MethodsSelectedItem
		/// <summary>
		/// Kept in step by the SelectedItem setter; the move commands' can-execute checks read it.
		/// </summary>
		public bool AnyItemSelected {
			get => mAnyItemSelected;
			set {
				mAnyItemSelected = value; 
				ThrowPropertyChangedEvent(nameof(AnyItemSelected));
			}
		} 

		public bool FirstItemSelected() {
			return Items.IndexOf(SelectedItem) == 0;
		}

		public bool LastItemSelected() {
			// With no selection on an empty list, IndexOf gives -1 and Count - 1 is -1, so this
			// returns true.
			return Items.IndexOf(SelectedItem) == Items.Count - 1;
		} 

		public bool ListIsEmpty() {
			return Items == null || Items.Count < 1;
		}
		#endregion MethodsSelectedItem

		#region Commands
		private RelayCommand mMoveSelectedFunctionUpCommand;

		/// <summary>
		/// Created on first read and cached; assigning a new command raises no property change.
		/// </summary>
		public RelayCommand MoveSelectedItemDownCommand {
			get => mMoveSelectedItemDownCommand ?? (mMoveSelectedItemDownCommand = new RelayCommand(MoveSelectedFunctionDownExecute, MoveSelectedFunctionDownCanExecute));
			set => mMoveSelectedItemDownCommand = value;
		}

		private RelayCommand mMoveSelectedItemDownCommand;

		private void MoveSelectedFunctionDownExecute(object pObj) {
			MoveSelectedElementDown();
		}

		/// <summary>
		/// Requiring a selection that is not last keeps oldIndex + 1 inside the collection for
		/// Move.
		/// </summary>
		private bool MoveSelectedFunctionDownCanExecute(object pObj) {
			return !ListIsEmpty() && AnyItemSelected && !LastItemSelected();
		}

		/// <summary>
		/// Example: in [a, b, c] with b selected the list becomes [a, c, b] and b stays selected.
		/// Move raises CollectionChanged, so ItemsChangedHandler runs.
		/// </summary>
		protected void MoveSelectedElementDown() {
			int oldIndex = Items.IndexOf(SelectedItem);
			int newIndex = oldIndex + 1;
			Items.Move(oldIndex, newIndex);
		}

		/// <summary>
		/// Precondition: pElement is in Items and is not the last item (see ElementIsLastItem); no
		/// range check is made here.
		/// </summary>
		public void MoveElementDown(T pElement) {
			int oldIndex = Items.IndexOf(pElement);
			int newIndex = oldIndex + 1;
			Items.Move(oldIndex, newIndex);
		}

		public RelayCommand MoveSelectedItemUpCommand {
			get {
				if (mMoveSelectedFunctionUpCommand == null) {
					mMoveSelectedFunctionUpCommand = new RelayCommand(MoveElementUpCommand, MoveElementUpCanExecute);
				}
				return mMoveSelectedFunctionUpCommand;
			}
			set => mMoveSelectedFunctionUpCommand = value;
		}

		private void MoveElementUpCommand(object pObj) {
			MoveSelectedElementUp();
		}

		private void MoveSelectedElementUp() {
			int oldIndex = Items.IndexOf(SelectedItem);
			int newIndex = oldIndex - 1;
			Items.Move(oldIndex, newIndex);
		}

		/// <summary>
		/// Precondition: pElement is in Items and is not the first item (see ElementIsFirstItem).
		/// </summary>
		public void MoveElementUp(T pElement) {
			int oldIndex = Items.IndexOf(pElement);
			int newIndex = oldIndex - 1;
			Items.Move(oldIndex, newIndex);
		}
		private bool MoveElementUpCanExecute(object pObj) {
			return !ListIsEmpty() && AnyItemSelected && !FirstItemSelected();
		} 

		/// <summary>
		/// Returns false for an empty list or an element that is not in Items.
		/// </summary>
		public bool ElementIsFirstItem(T pElement) {
			if (ListIsEmpty()) {
				return false;
			}
			return Items.IndexOf(pElement) == 0;
		}

		public bool ElementIsLastItem(T pElement) {
			if (ListIsEmpty()) {
				return false;
			}
			return Items.IndexOf(pElement) == Items.Count - 1;
		}

		public RelayCommand RemoveSelectedItemCommand {
			get => mRemoveSelectedItemCommand ?? (mRemoveSelectedItemCommand = new RelayCommand(RemoveItemExecute, RemoveItemCanExecute));
			set {
				mRemoveSelectedItemCommand = value;
				ThrowPropertyChangedEvent(nameof(RemoveSelectedItemCommand));
			} 
		}

		private RelayCommand mRemoveSelectedItemCommand;
		private RelayCommand mSelectNextItemCommand;
		private RelayCommand mSelectPreviousItemCommand;
		private RelayCommand mReselectItemCommand;
		private Visibility mNoItemsTextVisibility;

		private void RemoveItemExecute(object pObj) {
			RemoveSelectedItem();
		}

		private bool RemoveItemCanExecute(object pObj) {
			return SelectedItem != null;
		}

		public RelayCommand SelectNextItemCommand {
			get {
				if (mSelectNextItemCommand == null) {
					mSelectNextItemCommand = new RelayCommand(SelectNextItemCommandExecute, SelectNextItemCommandCanExecute);
				}
				return mSelectNextItemCommand;
			}
			set {
				mSelectNextItemCommand = value;
				ThrowPropertyChangedEvent(nameof(SelectNextItemCommand));
			}
		}

		private void SelectNextItemCommandExecute(object pObj) {
			SelectNextItem();
		}

		private bool SelectNextItemCommandCanExecute(object pObj) {
			return !LastItemSelected();
		}

		public RelayCommand SelectPreviousItemCommand {
			get {
				if (mSelectPreviousItemCommand == null) {
					mSelectPreviousItemCommand = new RelayCommand(SelectPreviousItemCommandExecute, SelectPreviousItemCommandCanExecute);
				}
				return mSelectPreviousItemCommand;
			}
			set {
				mSelectPreviousItemCommand = value;
				ThrowPropertyChangedEvent(nameof(SelectPreviousItemCommand));
			}
		}

		private void SelectPreviousItemCommandExecute(object pObj) {
			SelectPreviousItem();
		}

		/// <summary>
		/// With no selection IndexOf gives -1, so on a non-empty list this is true and
		/// SelectPreviousItem starts from index 0.
		/// </summary>
		private bool SelectPreviousItemCommandCanExecute(object pObj) {
			return !FirstItemSelected() && Items.Count > 0;
		}

		public RelayCommand ReselectItemCommand {
			get {
				if (mReselectItemCommand == null) {
					mReselectItemCommand = new RelayCommand(ReselectItemCommandExecute, ReselectItemCommandCanExecute);
				}
				return mReselectItemCommand;
			}
		}

		/// <summary>
		/// Setting default and then the same item raises SelectedItemChanged and PropertyChanged
		/// twice, so bound views refresh even though the item is unchanged.
		/// </summary>
		private void ReselectItemCommandExecute(object pObj) {
			T selectedElement = SelectedItem;
			SelectedItem = default;
			SelectedItem = selectedElement;
		}

		private bool ReselectItemCommandCanExecute(object pObj) {
			return SelectedItem != null;
		}
		#endregion Commands


		#region Events
		/// <summary>
		/// Carries no data; handlers re-read Items themselves.
		/// </summary>
		public class ItemCountChangedEventArgs {
		}
		public event ItemCountChangedEvent ItemCountChanged;
		public delegate void ItemCountChangedEvent(object pSender, ItemCountChangedEventArgs pArgs);

		protected virtual void OnItemCountChanged(object pPsender, ItemCountChangedEventArgs pPargs) {
			ItemCountChangedEvent handler = ItemCountChanged;
			handler?.Invoke(pPsender, pPargs);
		}

		/// <summary>
		/// Runs for every CollectionChanged action, including Move and Replace, not only for count
		/// changes. ItemCountChanged is raised first; in instances built by the parameterless
		/// constructor it runs SetVisibilities. The caption, the no-items text and ItemCount are
		/// then refreshed.
		/// </summary>
		private void ItemsChangedHandler(object pSender, NotifyCollectionChangedEventArgs pE) {
			OnItemCountChanged(this, new ItemCountChangedEventArgs());
			SetListCaption();
			SetNoItemsTextVisibility(); 
			ItemCount = GetItemCount(); 
		}

		private int GetItemCount() {
			if (Items != null) {
				return Items.Count;
			}
			return 0;
		}


		/// <summary>
		/// Unlike SetVisibilities, this leaves ItemsVisibility untouched.
		/// </summary>
		private void SetNoItemsTextVisibility() {
			if (Items != null && Items.Count > 0) {
				NoItemsTextVisibility = Visibility.Collapsed;
			} else {
				NoItemsTextVisibility = Visibility.Visible;
			}
		} 

		#region ItemDoubleClickedEvent 
		public class ItemDoubleClickedEventArgs {
			public ItemDoubleClickedEventArgs(T pClickedElement) {
				ClickedElement = pClickedElement;
			}
			public T ClickedElement { get; set; }
		}

		public event ItemDoubleClickedEvent ElementDoubleClicked;
		public delegate void ItemDoubleClickedEvent(object pSender, ItemDoubleClickedEventArgs pArgs);

		/// <summary>
		/// Passes the current SelectedItem, which is default when nothing is selected.
		/// </summary>
		public void ThrowElementDoubleClickedEvent() => OnElementDoubleClicked(this, new ItemDoubleClickedEventArgs(SelectedItem));

		protected void OnElementDoubleClicked(object pPsender, ItemDoubleClickedEventArgs pPargs) {
			ItemDoubleClickedEvent handler = ElementDoubleClicked;
			handler?.Invoke(pPsender, pPargs);
		}
		#endregion ItemDoubleClickedEvent


		#region SelectedItemChangedEvent
		public class SelectedItemChangedEventArgs {
			/// <summary>
			/// Creates event args
			/// </summary>
			/// <param name="pSender">Sender of the event</param>
			/// <param name="pNewValue">New value of @see ListVM.SelectedItem</param>
			/// <param name="pOldValue">Old value of @see ListVM.SelectedItem</param>
			public SelectedItemChangedEventArgs(ABaseVM pSender, T pNewValue, T pOldValue) {
				Sender = pSender;
				NewItem = pNewValue;
				OldItem = pOldValue;
			}

			public ABaseVM Sender { get; set; }
			public T NewItem { get; set; }
			public T OldItem { get; set; }
		}
		public event SelectedItemChangedEvent SelectedItemChanged;
		public delegate void SelectedItemChangedEvent(object pSender, SelectedItemChangedEventArgs pArgs);

		private void OnSelectedItemChanged(object pPsender, SelectedItemChangedEventArgs pPargs) {
			SelectedItemChangedEvent handler = SelectedItemChanged;
			handler?.Invoke(pPsender, pPargs);
		}
		#endregion SelectedItemChangedEvent


		#region ListCaptionChangedEvent

		protected void OnListCaptionChanged(object pPsender, ListCaptionChangedEventArgs pPargs) {
			ListCaptionChangedEvent handler = ListCaptionChanged;
			handler?.Invoke(pPsender, pPargs);
		}

		public class ListCaptionChangedEventArgs {

		}

		public event ListCaptionChangedEvent ListCaptionChanged;
		public delegate void ListCaptionChangedEvent(object pSender, ListCaptionChangedEventArgs pArgs);

		#endregion ListCaptionChangedEvent
		#endregion Events

		#region DatabindingShtuff
		/// <summary>
		/// Mirrors Items.Count; it is refreshed only from ItemsChangedHandler.
		/// </summary>
		public decimal ItemCount {
			get => mItemCount;
			set {
				mItemCount = value;
				ThrowPropertyChangedEvent(nameof(ItemCount));
			}
		}

		public Visibility ItemsVisibility {
			get => mItemsVisibility;
			set {
				mItemsVisibility = value;
				ThrowPropertyChangedEvent(nameof(ItemsVisibility));
			}
		}

		public Visibility NoItemsTextVisibility {
			get => mNoItemsTextVisibility;
			set {
				mNoItemsTextVisibility = value;
				ThrowPropertyChangedEvent(nameof(NoItemsTextVisibility));
			}
		}

		public long ListID {
			get => mListID;
			set {
				mListID = value;
				ThrowPropertyChangedEvent(nameof(ListID));

			}
		}

		public bool CaptionIsEditable {
			get => mCaptionIsEditable;
			set {
				mCaptionIsEditable = value;
				ThrowPropertyChangedEvent(nameof(CaptionIsEditable));
			}
		}

		/// <summary>
		/// Raises both PropertyChanged and ListCaptionChanged on every set, including when the
		/// value is unchanged.
		/// </summary>
		public string ListCaption {
			get => mListCaption;
			set {
				mListCaption = value;
				ThrowPropertyChangedEvent(nameof(ListCaption));
				OnListCaptionChanged(this, new ListCaptionChangedEventArgs());
			}
		}

		/// <summary>
		/// ABaseVM items are kept unless VMVisibility is Collapsed, so Hidden items are kept. Items
		/// of other types are always kept.
		/// </summary>
		public List<T> GetVisibleItems() {
			List<T> list = new List<T>();

			foreach (T item in Items) {
				if (item is ABaseVM) {
					if ((item as ABaseVM).VMVisibility != Visibility.Collapsed) {
						list.Add(item);
					}
				} else {
					list.Add(item);
				}
			}
			return list;
		}


		private decimal mItemCount;
		/// <summary>
		/// The getter never returns null: a null field is rebuilt from Model and gets the
		/// collection-changed subscription. A collection assigned through the setter gets no
		/// subscription.
		/// </summary>
		public ObservableCollection<T> Items {
			get {
				if (mItems == null) {
					mItems = new ObservableCollection<T>();
					if (Model != null) {
						foreach (T item in Model) {
							mItems.Add(item);
						}
					}
					SetListCaption();
					Items.CollectionChanged += ItemsChangedHandler;
				}
				return mItems;
			}
			set {
				mItems = value;
				ThrowPropertyChangedEvent(nameof(Items));
			}
		}

		/// <summary>
		/// Independent of SelectedItem; nothing in this class fills it.
		/// </summary>
		public ObservableCollection<T> SelectedItems {
			get => mSelectedItems;
			set {
				mSelectedItems = value;
				ThrowPropertyChangedEvent(nameof(SelectedItems));
			}
		}

		/// <summary>
		/// The event args capture the old value before the field is overwritten. PropertyChanged is
		/// raised even when the same item is assigned again.
		/// </summary>
		public T SelectedItem {
			get => mSelectedItem;
			set {
				SelectedItemChangedEventArgs args = new SelectedItemChangedEventArgs(this, value, mSelectedItem);

				mSelectedItem = value;

				if (value != null) {
					ItemSelectedVisibility = Visibility.Visible;
					AnyItemSelected = true;
				} else {
					ItemSelectedVisibility = Visibility.Collapsed;
					AnyItemSelected = false;
				}

				ThrowPropertyChangedEvent(nameof(SelectedItem));

				if (!PreventChangeEvent) {
					OnSelectedItemChanged(this, args);
				}
			}
		}

		private ObservableCollection<T> mSelectedItems;
		private long mSelectedIndex;

		public Visibility ItemSelectedVisibility {
			get => mItemSelectedVisibility;
			set {
				mItemSelectedVisibility = value;
				ThrowPropertyChangedEvent(nameof(ItemSelectedVisibility));
			}
		}

		/// <summary>
		/// Updated only by SelectItemByIndex; other selection paths leave it unchanged.
		/// </summary>
		public long SelectedIndex {
			get => mSelectedIndex;
			set {
				mSelectedIndex = value;
				ThrowPropertyChangedEvent(nameof(SelectedIndex));
			}
		} 
		#endregion DatabindingShtuff

		#region Parsing
		/// <summary>
		/// Read only when Items is first built, so later changes to Model do not reach Items.
		/// </summary>
		public List<T> Model { get; set; }
		private Visibility mItemsVisibility;
		private bool mAnyItemSelected;
		private Visibility mItemSelectedVisibility;

		public void SetValues(List<T> pModel) {
			Model = pModel;
		}

		/// <summary>
		/// Returns Model as it is; adds, removes and moves done on Items are not copied back into
		/// it.
		/// </summary>
		public List<T> ToDataTransferObject() {
			return Model;
		}
		#endregion Parsing
	}
}
