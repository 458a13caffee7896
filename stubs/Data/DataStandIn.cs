// Stand-in for the maker's data library, which cannot be had here: bare declarations of the types
// that this library's interfaces name, and Guard, whose check the Android services use.
using System;

namespace DevExpress.Data.Filtering {
    public abstract class CriteriaOperator { }
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual }
    public enum FunctionOperatorType { None, Contains, StartsWith, EndsWith }
}
namespace DevExpress.Data {
    public class DataColumnInfo { }
    public class DataColumnInfoCollection { }
    public class GroupRowInfoCollection { }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
    public class CustomSummaryEventArgs : EventArgs { }
}
namespace DevExpress.Data.Helpers {
    public class ColumnValuesArguments { }
    public class UniqueValues { }
}
namespace DevExpress.Utils {
    public static class Guard {
        public static void ArgumentNotNull(object argument, string argumentName) {
            if(argument == null)
                throw new ArgumentNullException(argumentName);
        }
    }
}
