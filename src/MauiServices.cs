/*
 * Declares the interfaces and delegate types through which the core controls talk to their
 * services: messaging, scrolling, printing and saving files, slide views, range-aware observable
 * collections, the data grid with its data provider and rows, detail forms and the filtering UI.
 * Only signatures appear, so each member's behavior is fixed by the type that implements it.
 * IDataGrid exposes the control's column and summary settings. IDataGridDataProvider takes those
 * columns plus a CriteriaOperator filter and exposes rows, groups and summaries.
 * IDataSourceProvider and IDataSourceRow read and write single rows.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Specialized;
using System.Dynamic;
using System.Linq.Expressions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using System.Windows.Input;
using DevExpress.Maui.Core.Internal;
using System.Collections.Generic;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Storage;
using DevExpress.Utils;
using DevExpress.Data.Filtering;
using DevExpress.Data;
using DevExpress.Data.Helpers;

namespace DevExpress.Maui.Core.Internal {
#pragma warning disable CS0067
    /// <summary>
    /// Declarations from here to the matching restore compile with warning CS0067 (an event that is
    /// never used) turned off. IActionInvoker exposes its object through Target and acts either on
    /// a message target type plus parameter or on a delegate plus recipient.
    /// </summary>
    public interface IActionInvoker {
        object Target { get; }
        void ExecuteIfMatched(Type messageTargetType, object parameter);
        void ClearIfMatched(Delegate action, object recipient); 
    }
    /// <summary>
    /// T is contravariant, so a DXEventHandler&lt;object&gt; can be assigned where a
    /// DXEventHandler&lt;IDXObservableCollectionChangedEventArgs&gt; is expected.
    /// </summary>
    public delegate void DXEventHandler<in T>(object sender, T e);
    /// <summary>
    /// Generic over the message type, so the invoker it returns wraps an Action&lt;TMessage&gt;
    /// together with its recipient, the same pair that IMessenger.Register takes.
    /// </summary>
    public interface IActionInvokerFactory {
        IActionInvoker CreateActionInvoker<TMessage>(object recipient, Action<TMessage> action);
    }
    public interface ILockable {
        void BeginUpdate();
        void EndUpdate();
        bool IsLockUpdate { get; }
    }
    public interface IBindingContextParent {
        void ChildChanged(BindableObject oldObj, BindableObject newObj);
    }
    public interface IAppearanceOwner {
        void OnAppearanceChanged(bool isThemeChanged);
    }
    public interface IAppearanceElement {
        void Attach(IAppearanceOwner owner);
        void Detach();
    }
    internal interface ICollectionWrapperStrategy {
        void Subscribe(CollectionWrapper wrapper);
        void Unsubscribe(CollectionWrapper wrapper);
    }
    public interface IDXDisplayContainerService {
        IFilteringUIContentContainerController CreateController(IFilteringUIFormOwner owner);
    }
    /// <summary>
    /// Describes a range change by its items, the index of the first one and their count, matching
    /// the arguments of InsertRange and RemoveRange.
    /// </summary>
    public interface IDXObservableCollectionChangedEventArgs {
        IEnumerable Items { get; }
        int Index { get; }
        int Count { get; }
    }
    /// <summary>
    /// Extends a plain IList that also raises the standard change notifications, adding range
    /// operations and paired -ing and -ed events whose arguments carry a whole range at once;
    /// Clearing passes plain EventArgs with no item data.
    /// </summary>
    public interface IDXObservableCollection : IList, INotifyCollectionChanged, INotifyPropertyChanged {
        event EventHandler Clearing;
        event DXEventHandler<IDXObservableCollectionChangedEventArgs> ItemsAdding;
        event DXEventHandler<IDXObservableCollectionChangedEventArgs> ItemsRemoving;
        event DXEventHandler<IDXObservableCollectionChangedEventArgs> ItemsAdded;
        event DXEventHandler<IDXObservableCollectionChangedEventArgs> ItemsRemoved;
        void AddRange(IEnumerable items);
        void InsertRange(int index, IEnumerable items);
        void RemoveRange(int index, int count);
    }
    /// <summary>
    /// Bindable-property callbacks typed by owner: validation returns a bool for an untyped value,
    /// coercion returns the T to use, and the change callback gets old and new values, with its T
    /// contravariant.
    /// </summary>
    public delegate bool BPValidateDelegate<TOwner>(TOwner x, object v);
    public delegate T BPCoerceDelegate<TOwner, T>(TOwner x, T v);
    public delegate void BPChangeDelegate<TOwner, in T>(TOwner x, T ov, T nv);
    public interface IDXPrintService {
        Task<bool> PrintAsync(string filePath, string jobTitle);
        Task<bool> PrintAsync(Stream stream, string jobTitle);
    }
    /// <summary>
    /// Links to an IDXScrollView passed in through SetScrollView; offsets, viewport and extent are
    /// doubles, while the int overloads of ScrollTo and MakeVisible address an item by index.
    /// </summary>
    public interface IDXScrollInfo {
        double OffsetX { get; }
        double OffsetY { get; }
        double ViewportWidth { get; }
        double ViewportHeight { get; }
        double ExtentWidth { get; }
        double ExtentHeight { get; }
        void SetScrollView(IDXScrollView scrollView);
        void ScrollTo(double x, double y);
        void ScrollTo(int index);
        void MakeVisible(int index);
    }
    public interface IDXScrollView {
        double ViewportWidth { get; }
        double ViewportHeight { get; }
        double ScrollX { get; }
        double ScrollY { get; }
        void ScrollTo(double x, double y);
    }
    public interface IDXSaveFileDialogService {
        Task<bool> SaveAsync(Stream stream, string fileName, PickOptions options);
    }
    public interface IDXScrollViewHandler : IElementHandler {
        void MapScrollTo(double x, double y, bool animated);
        void MapContent();
        void MapIsScrollBarVisible();
        void MapAllowBounceEffect();
    }
    public interface IDXSlideView {
        View CreateNewView(object item);
        IEnumerable ActualSource { get; }
        bool ItemsInUse { get; }
        IList Children { get; }
        void ClearAndInvalidate();
        DataTemplate GetActualTemplate(object item);
    }
    public interface IDXViewController {
        event EventHandler<DXViewInvalidateEventArgs> InvalidateView;
    }
    /// <summary>
    /// A read-only subset of IList: indexer, Count and IndexOf only.
    /// </summary>
    internal interface IListAccessor {
        object this[int index] { get; }
        int Count { get; }
        int IndexOf(object value);
    }
    /// <summary>
    /// Register adds a token and a flag for inherited message types; Unregister(recipient) names no
    /// message type, while the generic overload names the type, token and action to drop.
    /// </summary>
    public interface IMessenger {
        void Register<TMessage>(object recipient, object token, bool receiveInheritedMessages, Action<TMessage> action);
        void Send<TMessage>(TMessage message, Type messageTargetType, object token);
        void Unregister(object recipient);
        void Unregister<TMessage>(object recipient, object token, Action<TMessage> action);
    }
    /// <summary>
    /// Each setting is a Func rather than a value, so every read calls the owner again and sees its
    /// current value; the nullable results of GetShowValuesOutOfFilter and GetFilterMode can also
    /// report no value.
    /// </summary>
    internal interface IFilterFieldSettingsOwner {
        Func<IEnumerable> GetItemsSource { get; }
        Func<bool?> GetShowValuesOutOfFilter { get; }
        Func<Type> GetFieldType { get; }
        Func<string> GetValueMember { get; }
        Func<string> GetDisplayMember { get; }
        Func<string> GetDisplayFormat { get; }
        Func<DataFilterMode?> GetFilterMode { get; }
    }
#pragma warning restore CS0067
    public interface IDXLayoutView {
        void SetVisibleArea(Rect rect);
        void SetZoomFactor(double zoomFactor);
        void SetViewPort(Size size);
    }
}
namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// Each delegate maps one CriteriaOperator shape to a T: between, binary and function operators
    /// arrive as a property name plus values and operator kind, while FallbackMapper receives the
    /// whole operator.
    /// </summary>
    public delegate T BetweenOperatorMapper<T>(string propertyName, object beginValue, object endValue);
    public delegate T BinaryOperatorMapper<T>(string propertyName, object value, BinaryOperatorType operatorType);
    public delegate T FallbackMapper<T>(CriteriaOperator filter);
    public delegate T FunctionOperatorMapper<T>(string propertyName, object[] values, FunctionOperatorType operatorType);
    /// <summary>
    /// Operands arrive already as T, so every child must be mapped before its group is combined.
    /// </summary>
    public delegate T GroupOperatorMapper<T>(T[] operands);
    public interface IListExtractionAlgorithm { IList Extract(object dataSource); }
    public interface ICrudDetailFormService {
        IDetailFormPage CreateDetailFormContent(DetailFormType detailFormType);
    }
    /// <summary>
    /// The grid as seen from its data layer: read-only settings, Update methods, and Raise methods
    /// that take source indices and values and return custom results.
    /// </summary>
    public interface IDataGrid {
        object ItemsSource { get; }
        CriteriaOperator FilterCriteria { get; }
        FilteringUIContext FilteringContext { get; }
        bool IsLoaded { get; }
        bool AllowInitiallySelectedRow { get; }
        IEnumerable<IGroupSummary> GroupSummaries { get; }
        IEnumerable<ITotalSummary> TotalSummaries { get; }
        IColumn GroupColumn { get; }
        IEnumerable<IColumn> Columns { get; }
        IColumn GetColumnByFieldName(string fieldName);
        bool HasUserFilter { get; }
        int SelectedRowHandle { get; set; }
        object SelectedItem { get; set; }
        void ShowDetailEditForm(int rowHandle, bool animated, DetailFormOwner detailFormOwner, DetailFormViewModelBase parentViewModel);
        void CloseEditor(bool x);
        void RaiseCalculateCustomSummary(CustomSummaryEventArgs e);
        void UpdateVisibleColumns(bool x);
        void UpdateHeaders();
        bool IsLocked();
        void OnDataControllerSelectionChanged();

        void UpdateRows();
        void UpdateTotalSummaryValues();
        void UpdateTotalSummariesInNative();
        void UpdateRow(int controllerRowHandle);

        void CloseEditorOnUpdateRows();
        void UpdateRowsOrScheduleRebuild();
        void RaiseValidationError(string ex);
        /// <summary>
        /// The results are nullable, so an implementation can return no value; this contract does
        /// not say how a caller treats null.
        /// </summary>
        int? RaiseCustomColumnSort(IDataGrid.IColumn column, int sourceIndex1, int sourceIndex2, object value1, object value2);
        bool? RaiseCustomColumnGroup(IDataGrid.IColumn column, int sourceIndex1, int sourceIndex2, object value1, object value2);
        string GetDisplayText(object value, int rowHandle, string fieldName);
        object RaiseGetCustomUnboundColumnData(string fieldName, int sourceIndex, object value);
        void RaiseSetCustomUnboundColumnData(string fieldName, int sourceIndex, object value);
        bool RaiseCustomRowFilter(int listSourceRow, bool fit);
        ValidateItemEventArgs RaiseValidateAndSave(object item, int sourceIndex, object context, DataChangeType dataChangeType,
            System.Action onForceUpdate);
        string[] GetOutlookLocalizedGroupIntervals();
        void ScrollToRow(int rowHandle);
        void OnListChanged(ListChangedEventArgs e);
        void OnDataColumnsChanged();

        /// <summary>
        /// Nested so that columns and summaries are named through the grid contract;
        /// GroupAndSortData and GetTotalSummaryValue take them directly.
        /// </summary>
        public interface IGroupSummary {
            string FieldName { get; }
            string DisplayFormat { get; }
            DataSummaryType Type { get; }
            bool IgnoreNullValues { get; }
        }
        public interface ITotalSummary {
            string FieldName { get; }
            DataSummaryType Type { get; }
            bool IgnoreNullValues { get; }
        }
        public interface IColumn {
            int SortIndex { get; }
            string FieldName { get; }
            DataSortOrder SortOrder { get; }
            DataSortMode SortMode { get; }
            DataGroupInterval GroupInterval { get; }
            bool IsGrouped { get; }
            DataFilterMode FilterMode { get; }
            bool IsUnbound { get; }
            UnboundDataType UnboundType { get; }
            string UnboundExpression { get; }
        }
    }
    public interface IDetailFormOwner {
        BindableObject DataControl { get; }
        object DataControlContext { get; }
        void ShowEditForm(bool animated, DetailFormViewModelBase parentViewModel);
        void Close();
        bool Save(object editItem, object context, bool isNew);
        bool Delete(object editItem, object context);
    }
    public interface IDetailFormViewModel {
        void Initialize(IDetailFormOwner owner, ExpandoObject unboundData, DetailFormViewModelBase parentViewModel);
    }
    /// <summary>
    /// Rows are addressed three ways: row handle, visible index and source row index in the bound
    /// list. GetRowHandle, GetSourceRowIndex, GetRowHandleByVisibleIndex and
    /// GetVisibleIndexByRowHandle convert between them. IsGroupRow tells group handles from data
    /// rows.
    /// </summary>
    public interface IDataGridDataProvider {
        bool IsSorted { get; }
        bool IsGrouped { get; }
        int GroupRowCount { get; }
        int VisibleRowCount { get; }
        bool AutoExpandAllGroups { get; set; }
        int SelectedRowHandle { get; set; }
        DataColumnInfoCollection DataColumns { get; }
        GroupRowInfoCollection GroupInfo { get; }
        void SetDataSource(object dataSource, bool allowLiveDataShaping);
        void SetFilter(CriteriaOperator actualFilterExpression, bool isActive);
        void UpdateUnboundColumns();
        void ResetGroupSummaries();
        void ResetTotalSummaries();
        void ResetSelection();
        void DeleteRow(int rowHandle);
        void MoveRow(int sourceRowHandle, int targetRowHandle, Dictionary<string, object> sortColumnValues);
        void GroupAndSortData(IEnumerable<IDataGrid.IColumn> sortColumns);
        void RefreshData();
        void RefreshRow(int rowHandle);
        void BeginUpdate();
        void EndUpdate();
        void LockLayoutUpdate();
        void UnlockLayoutUpdate();
        object GetRow(int rowHandle);
        int GetRowHandle(int sourceRowIndex);
        int GetRowLevel(int rowHandle);
        int GetRowHandleByVisibleIndex(int visibleIndex);
        int GetVisibleIndexByRowHandle(int rowHandle);
        int GetSourceRowIndex(int rowHandle);
        object GetRowBySourceIndex(int sourceRowIndex);
        int GetParentRowHandle(int rowHandle);
        int GetChildRowCount(int groupRowHandle);
        int GetChildRowHandle(int groupRowHandle, int childIndex);
        object GetCellValue(int rowHandle, string fieldName);
        object GetGroupRowValue(int rowHandle);
        DataColumnInfo GetDataColumnInfo(string fieldName);
        bool IsGroupRow(int rowHandle);
        bool IsGroupCollapsed(int groupRowHandle);
        void ExpandGroupRow(int rowHandle);
        void CollapseGroupRow(int rowHandle);
        void ExpandAllGroups();
        void CollapseAllGroups();
        int FindRow(Predicate<object> predicate);
        int FindRow(object row);
        int FindRowByValue(string fieldName, object value);
        string SetCellValue(int rowHandle, string fieldName, object value);
        bool CanGetFieldValue(int rowHandle, string fieldName);
        void BeginRowEdit(int rowHandle);
        void EndCurrentRowEdit();
        void EndRowEdit(int rowHandle);
        object GetTotalSummaryValue(IDataGrid.ITotalSummary summary);
        object GetGroupSummaryValue(int groupRowHandle, int index);
        IReadOnlyList<DataSummary> GetGroupSummaries(int groupRowHandle);
        /// <summary>
        /// ignoreNulls defaults to true, so a call that omits it passes true.
        /// </summary>
        object GetSummaryValue(string propertyName, SummaryItemType summaryType, ColumnValuesArguments args,
            bool ignoreNulls = true);
        /// <summary>
        /// Returns a Task, so callers await the unique values instead of reading them at once.
        /// </summary>
        System.Threading.Tasks.Task<UniqueValues> GetUniqueColumnValuesWithCounts(string propertyName,
            ColumnValuesArguments args, bool includeCounts, bool allowThrottle);
        /// <summary>
        /// Returns the display text and hands back the raw group value through the out parameter,
        /// so one call yields both.
        /// </summary>
        string GetGroupDisplayValue(int rowHandle, out object groupRowValue);

        event System.EventHandler VisibleRowCountChanged;
    }
    public interface IPickerContainerActualAppearance {
        Thickness ButtonPanelPadding { get; }
        Thickness ButtonPanelBoxModeNonePadding { get; }
        Thickness PickerItemPadding { get; }
        Color PickerItemTextColor { get; }
        Color PickerPopupBackgroundColor { get; }
        Color PickerTitleColor { get; }
        Color PickerBottomSheetBackgroundColor { get; }
        Color PickerPageBackgroundColor { get; }
        double PickerItemFontSize { get; }
        Color PickerSelectedItemBackgroundColor { get; }
        Color PickerSelectedItemTextColor { get; }
    }
    public interface IFilteringUIFormOwner {
        BindableObject DataControl { get; }
        PickerShowMode PickerShowMode { get; }
        FilteringUIContext FilteringContext { get; }
        DataTemplate FilteringUITemplate { get; }
        object BindingContext { get; }
        INavigation Navigation { get; }
        bool RaiseFilteringUIFormShowing(FilteringUIFormViewModel viewModel);
        IPickerContainerActualAppearance ActualAppearance { get; }
    }
    public interface IFilteringUIContentContainerController {
        void Show();
    }
    /// <summary>
    /// CloseCommand can be assigned from outside, while ClearSelectionCommand is only read.
    /// </summary>
    public interface IPickerContentViewModel {
        ICommand CloseCommand { get; set; }
        ICommand ClearSelectionCommand { get; }
        void Attach();
        void Detach();
    }
    /// <summary>
    /// GetRow accepts an existing row to reuse, and RowHandle has a setter, so an implementation
    /// can point one row object at different handles; GetFieldValueGeneric returns a typed value
    /// where GetFieldValue returns object.
    /// </summary>
    public interface IDataSourceProvider {
        int RowCount { get; }
        IDataSourceRow GetRow(int rowHandle, IDataSourceRow reuseRow);
    }
    public interface IDataSourceRow {
        int RowHandle { get; set; }
        object DataObject { get; }
        string SetFieldValue(string fieldName, object value);
        object GetFieldValue(string fieldName);
        bool CanGetFieldValue(string fieldName);
        T GetFieldValueGeneric<T>(string fieldName);
    }
    public interface IKeyboardHeightChangedListener {
        void OnKeyboardHeightChanged();
    }
}
namespace DevExpress.Maui.Core {
    /// <summary>
    /// Extends IDetailFormPage, so an edit page takes title text as well as its save button text.
    /// </summary>
    public interface IDetailEditFormPage : IDetailFormPage {
        void SetSaveButtonText(string text);
    }
    internal delegate void UnsubscribeAction();
    public interface IDetailFormPage {
        void SetTitleLabelText(string text);
    }
}
