using GameCore;
using OBBENOR;

namespace BRAVANIA.Utility
{
    /// <summary>
    /// Turns a star condition of the map table, in the core's function form ("LimitTimeWin(2)"),
    /// into text for the finish screen: Key is the condition's shown name (the language table's
    /// text for the condition name), Value its arguments.
    /// </summary>
    public class MCCondition
    {
        public static readonly MCCondition Instance = new MCCondition();

        public string Key = string.Empty;
        public string Value = string.Empty;

        private MCCondition() { }

        public bool SetExpression(string expression)
        {
            Key = string.Empty;
            Value = string.Empty;
            string name;
            string[] args;
            if (string.IsNullOrEmpty(expression) || !StringUtility.ParseFunc(expression, out name, out args))
            {
                return false;
            }
            Key = MultiLang.GetText(name.Trim());
            Value = null != args && args.Length > 0 ? string.Join(",", args) : string.Empty;
            return true;
        }
    }
}
