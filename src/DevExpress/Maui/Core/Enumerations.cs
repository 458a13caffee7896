/*
 * Declares the enumerations shared by the core controls and by their Internal namespace. These
 * cover side and placement values; data summary, sort, filter and grouping options; animation,
 * picker and layout modes; theme color roles; and bit-flag sets that choose which filter operators
 * are offered. There is no logic here, so behavior rests on numeric values. A member without an
 * explicit value counts up from 0 in declaration order. default(T) of any enum is the member equal
 * to 0, which is not always the first one listed.
 */
using System;
namespace DevExpress.Maui.Core {
    public enum IconVisibility {
        Never,
        Always,
        Auto
    }
    /// <summary>
    /// Dock and Placement give Left, Top, Right and Bottom the same numbers, 0 to 3, so a cast
    /// between them through int keeps the same side; renumbering either one breaks that match.
    /// </summary>
    public enum Dock {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3
    }
    /// <summary>
    /// None is 6, not 0, so an unassigned field or default(DataSummaryType) holds Sum; meaning no
    /// summary requires assigning None explicitly.
    /// </summary>
    public enum DataSummaryType {
        None = 6,
        Sum = 0,
        Min = 1,
        Max = 2,
        Count = 3,
        Average = 4,
        Custom = 5,
    }
    public enum DataSummaryProcess {
        Start,
        Calculate,
        Finalize
    }
    public enum DataSortOrder {
        None = 0,
        Ascending = 1,
        Descending = 2
    }
    public enum DataSortMode {
        Default = 0,
        Value = 1,
        DisplayText = 2,
        Custom = 3
    }
    public enum DataFilterMode {
        Value,
        DisplayText
    }
    /// <summary>
    /// Default is 3 and no member has the value 2, so default(DataFilterCondition) is Contains, and
    /// a value cast from int 2 matches no named member.
    /// </summary>
    public enum DataFilterCondition {
        Contains = 0,
        StartsWith = 1,
        Equals = 4,
        Default = 3
    }
    public enum DataGroupInterval {
        Default,
        Value,
        Date,
        DateMonth,
        DateYear,
        DateRange,
        Alphabetical,
        DisplayText
    }
    public enum ExpandMode {
        None,
        FromStartToEnd,
        FromEndToStart,
        FromCenter
    }
    public enum EasingMode {
        In,
        Out,
        InOut
    }
    public enum PickerShowMode {
        Page,
        Popup,
		BottomSheet
	}
    public enum Placement : int {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3
    }
    public enum RippleEffectPosition {
        Background,
        Foreground
    }
    public enum SlideViewCacheMode {
        None,
        OnFirstShow,
        All
    }
    public enum CornerMode {
        Round,
        Cut
    }
    public enum VisibilityState {
        /// <summary>
        /// Default is an alias of Auto, so both names are the value 0 and compare equal; a switch
        /// cannot list both as case labels, and ToString for 0 may give either name.
        /// </summary>
        [Obsolete("Use the Auto value instead. This member is obsoleted in v23.1 release and may stop working in upcoming releases.")]
        Default = Auto,
        Auto = 0,
        Always = 1,
        Never = 2
    }
    public enum UnboundDataType {
        Bound,
        Integer,
        Decimal,
        DateTime,
        String,
        Boolean,
        Object
    }
    public enum DataChangeType {
        Add,
        Edit,
        Delete
    }
    public enum KeyboardAreaSizeMode {
        SizeToContent,
        SizeToKeyboard
    }
    public enum DetailFormType {
        View,
        Edit,
        New
    }
    public enum LayoutItemWrap {
        NoWrap,
        Regular,
        Flex
    }
    public enum LayoutItemAlignment {
        Start,
        Center,
        SpaceAround,
        SpaceBetween,
        SpaceEvenly,
        Fill,
        FillUniform
    }
    public enum DXButtonType {
        Accent,
        Filled,
        Outlined, 
        Text,
        ToolButton
    }
    public enum DXScrollToPosition {
        MakeVisible, 
        Start,       
        End,         
    }
    public enum FilterValuesSortMode {
        NoSort, 
        AvailableFirst, 
        PopularFirst,
    }
    /// <summary>
    /// Values come from position, counting from 0; the blank lines change no numbers, but inserting
    /// or reordering a member shifts the value of every member after it.
    /// </summary>
    public enum ThemeColor {
        Primary,
        OnPrimary,
        PrimaryContainer,
        OnPrimaryContainer,
        PrimaryFixed,
        OnPrimaryFixed,
        PrimaryFixedDim,
        OnPrimaryFixedVariant,
        Secondary,
        OnSecondary,
        SecondaryContainer,
        OnSecondaryContainer,
        SecondaryFixed,
        OnSecondaryFixed,
        SecondaryFixedDim,
        OnSecondaryFixedVariant,
        Tertiary,
        OnTertiary,
        TertiaryContainer,
        OnTertiaryContainer,
        TertiaryFixed,
        OnTertiaryFixed,
        TertiaryFixedDim,
        OnTertiaryFixedVariant,
        Error,
        OnError,
        ErrorContainer,
        OnErrorContainer,
        Outline,

        Background,
        OnBackground,

        Surface,
        OnSurface,
        SurfaceVariant,
        OnSurfaceVariant,
        InverseSurface,
        InverseOnSurface,
        InversePrimary,

        Shadow,
        Scrim,
        SurfaceTint,
        OutlineVariant,

        SurfaceContainerHighest,
        SurfaceContainerHigh,
        SurfaceContainer,
        SurfaceContainerLow,
        SurfaceContainerLowest,
        SurfaceBright,
        SurfaceDim
    }
    /// <summary>
    /// Unknown is 0, so an unset NavigationDirection is Unknown rather than a direction.
    /// </summary>
    internal enum NavigationDirection { 
        Unknown,
        Backward, 
        Forward 
    }
}
namespace DevExpress.Maui.Core.Internal {
    public enum ConditionRule {
        None,
        Equal,
        NotEqual,
        Between,
        NotBetween,
        Less,
        Greater,
        GreaterOrEqual,
        LessOrEqual,
        Expression
    }
    /// <summary>
    /// Flags set: each operator is its own bit and All is their OR, here 1 | 2 | 4 | 8 = 15; (value
    /// &amp; Or) != 0 tests one operator, and None (0) allows none.
    /// </summary>
    [Flags]
    public enum AllowedGroupFilters {
        None = 0, And = 1, Or = 2, NotAnd = 4, NotOr = 8,
        All = And | Or | NotAnd | NotOr,
    }
    [Flags]
    public enum AllowedUnaryFilters {
        None = 0, IsNull = 1, IsNotNull = 2, IsNullOrEmpty = 4, IsNotNullOrEmpty = 8,
        All = IsNull | IsNotNull | IsNullOrEmpty | IsNotNullOrEmpty,
    }
    /// <summary>
    /// The twelve operators take bits 1 through 2048, so All is 4095; All is written out by hand,
    /// so a new member stays out of All until it is added there.
    /// </summary>
    [Flags]
    public enum AllowedBinaryFilters {
        None = 0, Equals = 1, DoesNotEqual = 2, Greater = 4, GreaterOrEqual = 8, Less = 16, LessOrEqual = 32,
        Contains = 64, DoesNotContain = 128, BeginsWith = 256, EndsWith = 512, Like = 1024, NotLike = 2048,
        All = Equals | DoesNotEqual | Greater | GreaterOrEqual | Less | LessOrEqual | Contains | DoesNotContain | BeginsWith | EndsWith | Like | NotLike,
    }
    /// <summary>
    /// With two bits each, AllowedAnyOfFilters.All and AllowedBetweenFilters.All are both 3.
    /// </summary>
    [Flags]
    public enum AllowedAnyOfFilters {
        None = 0, AnyOf = 1, NoneOf = 2,
        All = AnyOf | NoneOf
    }
    [Flags]
    public enum AllowedBetweenFilters {
        None = 0, Between = 1, NotBetween = 2,
        All = Between | NotBetween
    }
    [Flags]
    internal enum AllowedCustomDateFilters {
        None = 0, BetweenDates = 1, IsOnDates = 2, IsOnDate = 4, IsNotOnDate = 8,
        All = BetweenDates | IsOnDates | IsOnDate | IsNotOnDate
    }
    /// <summary>
    /// Fifteen single-bit members from 1 to 16384 make All equal 32767, every bit below 32768.
    /// </summary>
    [Flags]
    public enum AllowedDateTimeFilters {
        None = 0, MultipleDateRanges = 1, SingleDateRange = 2,
        IsBeyondThisYear = 4, IsLaterThisYear = 8, IsLaterThisMonth = 16, IsNextWeek = 32, IsLaterThisWeek = 64,
        IsTomorrow = 128, IsToday = 256, IsYesterday = 512,
        IsEarlierThisWeek = 1024, IsLastWeek = 2048, IsEarlierThisMonth = 4096, IsEarlierThisYear = 8192, IsPriorThisYear = 16384,
        All = MultipleDateRanges | SingleDateRange
            | IsBeyondThisYear | IsLaterThisYear | IsLaterThisMonth | IsNextWeek | IsLaterThisWeek | IsTomorrow | IsToday | IsYesterday
            | IsEarlierThisWeek | IsLastWeek | IsEarlierThisMonth | IsEarlierThisYear | IsPriorThisYear
    }
    /// <summary>
    /// Not a flags set, and the listed order is not chronological, so numeric comparison does not
    /// order periods: LastMonth is 15 while NextYear is 12.
    /// </summary>
    public enum DateTimeFunctionType {
        ThisYear,
        ThisMonth,
        LastWeek,
        ThisWeek,
        Yesterday,
        Today,
        Now,
        Tomorrow,
        DayAfterTomorrow,
        NextWeek,
        TwoWeeksAway,
        NextMonth,
        NextYear,
        TwoMonthsAway,
        TwoYearsAway,
        LastMonth,
        LastYear,
        YearBeforeToday
    }
    /// <summary>
    /// Six single-bit members from 1 to 32 make All equal 63.
    /// </summary>
    [Flags]
    public enum AllowedDataAnalysisFilters {
        None = 0, Top = 1, Bottom = 2, AboveAverage = 4, BelowAverage = 8, Unique = 16, Duplicate = 32,
        All = Top | Bottom | AboveAverage | BelowAverage | Unique | Duplicate
    }
    public enum DataCollectionChangedType {
        Add,
        Remove,
        Move,
        Reset,
        Replace,
        ItemChanged,
        StructureChanged
    }
    internal enum EitherType {
        Default,
        Left,
        Right
    }
    public enum ActionReferenceType {
        WeakReference,
        StrongReference
    }
    internal enum CountsIncludeMode {
        Exclude,
        Include
    }
    internal enum FilterValuesThrottleMode {  
        Allow,
        Forbid
    }
}
