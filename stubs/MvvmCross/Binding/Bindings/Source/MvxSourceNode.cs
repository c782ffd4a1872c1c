// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings.Source): the source side of a binding, parsed from a source
// description: a property path, a literal, "a + b" (text joined, or numbers added) or a converter call Name(value[, parameter]).
// Observing a node on a data context gives its current value and a callback when it may have changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MvvmCross.Binding.Bindings.Source
{
    internal abstract class MvxSourceNode
    {
        public abstract MvxSourceObservation Observe(object root, Action changed, bool subscribe);
    }

    internal abstract class MvxSourceObservation : IDisposable
    {
        public virtual Type ValueType => typeof(object);

        public abstract bool TryGetValue(out object value);

        public virtual bool TrySetValue(object value)
        {
            return false;
        }

        public virtual void Dispose()
        {
        }
    }

    internal sealed class MvxPathSourceNode : MvxSourceNode
    {
        private readonly MvxPathStep[] _steps;

        public MvxPathSourceNode(IEnumerable<MvxPathStep> steps)
        {
            _steps = steps.ToArray();
        }

        public override MvxSourceObservation Observe(object root, Action changed, bool subscribe)
        {
            return new MvxPathObservation(_steps, root, changed, subscribe);
        }
    }

    internal sealed class MvxLiteralSourceNode : MvxSourceNode
    {
        private readonly object _value;

        public MvxLiteralSourceNode(object value)
        {
            _value = value;
        }

        public override MvxSourceObservation Observe(object root, Action changed, bool subscribe)
        {
            return new LiteralObservation(_value);
        }

        private sealed class LiteralObservation : MvxSourceObservation
        {
            private readonly object _value;

            public LiteralObservation(object value)
            {
                _value = value;
            }

            public override bool TryGetValue(out object value)
            {
                value = _value;
                return true;
            }
        }
    }

    // Nodes computed from other nodes; an unavailable part counts as null.
    internal abstract class MvxCombinedSourceNode : MvxSourceNode
    {
        private readonly MvxSourceNode[] _parts;

        protected MvxCombinedSourceNode(params MvxSourceNode[] parts)
        {
            _parts = parts;
        }

        public override MvxSourceObservation Observe(object root, Action changed, bool subscribe)
        {
            return new CombinedObservation(this, _parts.Select(p => p.Observe(root, changed, subscribe)).ToArray());
        }

        protected abstract bool TryCombine(object[] values, out object value);

        private sealed class CombinedObservation : MvxSourceObservation
        {
            private readonly MvxCombinedSourceNode _node;
            private readonly MvxSourceObservation[] _parts;

            public CombinedObservation(MvxCombinedSourceNode node, MvxSourceObservation[] parts)
            {
                _node = node;
                _parts = parts;
            }

            public override bool TryGetValue(out object value)
            {
                var values = new object[_parts.Length];
                for (var i = 0; i < _parts.Length; i++)
                {
                    object partValue;
                    values[i] = _parts[i].TryGetValue(out partValue) ? partValue : null;
                }

                return _node.TryCombine(values, out value);
            }

            public override void Dispose()
            {
                foreach (var part in _parts)
                {
                    part.Dispose();
                }
            }
        }
    }

    internal sealed class MvxAddSourceNode : MvxCombinedSourceNode
    {
        public MvxAddSourceNode(MvxSourceNode left, MvxSourceNode right) : base(left, right)
        {
        }

        protected override bool TryCombine(object[] values, out object value)
        {
            var left = values[0];
            var right = values[1];
            if (IsNumber(left) && IsNumber(right))
            {
                value = IsIntegral(left) && IsIntegral(right)
                    ? (object)(Convert.ToInt64(left, CultureInfo.InvariantCulture) + Convert.ToInt64(right, CultureInfo.InvariantCulture))
                    : Convert.ToDouble(left, CultureInfo.InvariantCulture) + Convert.ToDouble(right, CultureInfo.InvariantCulture);
                return true;
            }

            value = Text(left) + Text(right);
            return true;
        }

        private static bool IsNumber(object value)
        {
            return value != null && (value.GetType().IsPrimitive && !(value is bool) && !(value is char) || value is decimal);
        }

        private static bool IsIntegral(object value)
        {
            return value is int || value is long || value is short || value is byte || value is sbyte
                   || value is uint || value is ulong || value is ushort;
        }

        private static string Text(object value)
        {
            return value is IFormattable formattable ? formattable.ToString(null, CultureInfo.CurrentCulture) : value?.ToString() ?? string.Empty;
        }
    }

    // Name(value[, parameter]): the value converter registered under Name.
    internal sealed class MvxConverterCallSourceNode : MvxCombinedSourceNode
    {
        private readonly string _converterName;

        public MvxConverterCallSourceNode(string converterName, MvxSourceNode[] arguments) : base(arguments)
        {
            _converterName = converterName;
        }

        protected override bool TryCombine(object[] values, out object value)
        {
            value = null;
            var converter = MvxBindingSingletons.Converters.Find(_converterName);
            if (converter == null)
            {
                MvxBindingLog.Error("No value converter named {0}", _converterName);
                return false;
            }

            // This stub always passes typeof(object) to the converter as its target type, whatever
            // the bound target's TargetType is. In MvvmCross the source step passes the target
            // binding's TargetType, so a converter that looks at targetType behaves differently
            // under this stub.
            value = converter.Convert(values.Length > 0 ? values[0] : null, typeof(object), values.Length > 1 ? values[1] : null,
                CultureInfo.CurrentUICulture);
            return value != MvxBindingConstant.UnsetValue;
        }
    }
}
