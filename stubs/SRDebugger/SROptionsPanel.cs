// Stand-in for SRDebugger (in-game debug panel): the options delegate, and the options tab over SROptions.Current by reflection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

public delegate void SROptionsPropertyChanged(object sender, string propertyName);

namespace SRDebugger
{
    public static class SROptionsPanel
    {
        private const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        private static object Current
        {
            get
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type type = assembly.GetType("SROptions");
                    PropertyInfo current = type?.GetProperty("Current", BindingFlags.Public | BindingFlags.Static);
                    if (current != null)
                    {
                        return current.GetValue(null);
                    }
                }
                throw new InvalidOperationException("SROptions is not loaded");
            }
        }

        public static IList<string> Names()
        {
            Type type = Current.GetType();
            var properties = type.GetProperties(Flags).Where(p => p.CanRead && p.CanWrite).Select(p => p.Name);
            var methods = type.GetMethods(Flags).Where(m => !m.IsSpecialName && m.GetParameters().Length == 0).Select(m => m.Name);
            return properties.Concat(methods).ToList();
        }

        public static object Get(string name)
        {
            return Property(name).GetValue(Current);
        }

        public static void Set(string name, string value)
        {
            PropertyInfo property = Property(name);
            Type type = property.PropertyType;
            object converted = type.IsEnum ? Enum.Parse(type, value, true) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            property.SetValue(Current, converted);
        }

        public static void Invoke(string name)
        {
            MethodInfo method = Current.GetType().GetMethod(name, Flags, null, Type.EmptyTypes, null);
            if (method == null)
            {
                throw new ArgumentException("No option action " + name);
            }
            method.Invoke(Current, null);
        }

        // Sets (when a value is given) or reads a property option, or runs an action option; returns what the panel would show.
        public static string Run(string name, string value = null)
        {
            if (Current.GetType().GetProperty(name, Flags) == null)
            {
                Invoke(name);
                return name + " done";
            }
            if (value != null)
            {
                Set(name, value);
            }
            return name + " = " + Convert.ToString(Get(name), CultureInfo.InvariantCulture);
        }

        private static PropertyInfo Property(string name)
        {
            PropertyInfo property = Current.GetType().GetProperty(name, Flags);
            if (property == null)
            {
                throw new ArgumentException("No option " + name);
            }
            return property;
        }
    }
}
