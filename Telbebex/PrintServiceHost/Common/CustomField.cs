/*
 * Holds a named, typed value with a list of attributes. Name and DataType can be set only by a
 * constructor or a subclass, while Value and Attributes stay publicly settable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Telbebex.PrintServiceHost.Common
{
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class CustomField
    {
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        protected CustomField()
        {
            Attributes = new List<Attribute>();
        }

        public CustomField(string name, Type dataType)
        {
            Name = name;
            DataType = dataType;
        }

        public CustomField(string name, Type dataType, object value, List<Attribute> attributes)
            : this(name, dataType)
        {
            Value = value;
            Attributes = attributes;
        }

        public string Name { get; protected set; }

        private object value;

        public object Value
        {
            get => value;
            set
            {
                // The comparison is by reference on object, so a boxed value equal to the current
                // one is still stored.
                if (this.value != value)
                {
                    this.value = value;
                }
            }
        }

        public List<Attribute> Attributes { get; set; }

        public Type DataType { get; protected set; }
    }
}
