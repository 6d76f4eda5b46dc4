using System;

namespace LanbeLio.Data
{
    /// <summary>
    /// The related rows a list property holds: the result set they come from and the property that joins them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RelationPropertyNameAttribute : Attribute
    {
        public RelationPropertyNameAttribute(int resultSetIndex, string propertyName)
        {
            ResultSetIndex = resultSetIndex;
            PropertyName = propertyName;
        }

        public int ResultSetIndex { get; private set; }

        public string PropertyName { get; private set; }
    }
}
