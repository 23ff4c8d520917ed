// Stand-in for the outside COM device driver "DeviceManager" (interop namespace PrintersDriversLib).
// Not the real driver: a small replacement that does the devices' work against files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Reflection;

namespace PrintersDriversLib
{
    /// <summary>
    /// COM members are found whatever their casing, C# dynamic members only in their own: a member
    /// asked for in another casing (device, uppercase, isAvailable) is found here, and an indexed
    /// property may be called as a method (AvailableDevices(i)).
    /// </summary>
    public abstract class LateBound : DynamicObject
    {
        private PropertyInfo Find(string name)
        {
            return GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            PropertyInfo property = Find(binder.Name);
            result = property == null ? null : property.GetValue(this, null);
            return property != null;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            PropertyInfo property = Find(binder.Name);
            if (property == null)
            {
                return false;
            }
            property.SetValue(this, Convert.ChangeType(value, property.PropertyType), null);
            return true;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            PropertyInfo property = Find(binder.Name);
            IList list = property == null ? null : property.GetValue(this, null) as IList;
            if (list != null && args.Length == 1)
            {
                result = list[Convert.ToInt32(args[0])];
                return true;
            }
            MethodInfo method = GetType().GetMethod(binder.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            result = method == null ? null : method.Invoke(this, args);
            return method != null;
        }
    }

    /// <summary>
    /// The variables that receipt template lines name as &lt;Name&gt;, set by any name.
    /// </summary>
    public class ScriptInfo : DynamicObject
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            values.TryGetValue(binder.Name, out result);
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            values[binder.Name] = value;
            return true;
        }

        /// <summary>
        /// Replaces each &lt;Name&gt; of a set variable with its value.
        /// </summary>
        public string Fill(string line)
        {
            foreach (KeyValuePair<string, object> pair in values)
            {
                line = line.Replace("<" + pair.Key + ">", Convert.ToString(pair.Value));
            }
            return line;
        }
    }
}
