using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Dorvotra.Config
{
    /// <summary>
    /// Reads a CSV table from Resources/Config: the first line names the fields, each other line
    /// fills one row. '#' stands for a comma inside a text.
    /// </summary>
    public static class TableReader
    {
        public static List<T> Read<T>(string tableName) where T : new()
        {
            TextAsset asset = Resources.Load("Config/" + tableName) as TextAsset;
            string[] lines = asset.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string[] names = lines[0].Split(',');
            List<T> rows = new List<T>();
            for (int i = 1; i < lines.Length; i++)
            {
                string[] values = lines[i].Split(',');
                T row = new T();
                for (int j = 0; j < names.Length; j++)
                {
                    FieldInfo field = typeof(T).GetField(names[j]);
                    object value = field.FieldType.IsEnum ? Enum.Parse(field.FieldType, values[j]) : Convert.ChangeType(values[j], field.FieldType, CultureInfo.InvariantCulture);
                    field.SetValue(row, value);
                }
                rows.Add(row);
            }
            return rows;
        }
    }
}
