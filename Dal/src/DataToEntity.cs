/*
 * Turns DataTable rows into new T objects by reflection, copying each row value into the writable
 * public property of the same name, converted to that property's type.
 */
namespace Dal
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Reflection;

    /// <summary>
    /// Fills a model from a query result: each public property takes the column of the same name.
    /// </summary>
    public class DataToEntity<T> where T : new()
    {
        public static List<T> FillModel(DataTable dt)
        {
            List<T> list = new List<T>();
            // A null table gives an empty list, not null.
            if (dt == null)
            {
                return list;
            }
            foreach (DataRow row in dt.Rows)
            {
                list.Add(FillModel(row));
            }
            return list;
        }

        public static T FillModel(DataRow row)
        {
            T model = new T();
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                // Properties with no matching column or a NULL value keep whatever new T() gave
                // them.
                if (!property.CanWrite || !row.Table.Columns.Contains(property.Name) || row[property.Name] == DBNull.Value)
                {
                    continue;
                }
                object value = row[property.Name];
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (type == typeof(bool) && value is string)
                {
                    // Text flags read true only for "1" or "true" in any case; "0" or "yes" give
                    // false.
                    value = value.ToString() == "1" || value.ToString().Equals("true", StringComparison.OrdinalIgnoreCase);
                }
                // SQLite integers arrive as Int64, so ChangeType narrows them, for example 1L to
                // int 1 or to bool true.
                property.SetValue(model, type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type), null);
            }
            return model;
        }
    }
}
