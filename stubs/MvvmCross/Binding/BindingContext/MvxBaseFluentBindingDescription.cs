// Stand-in for MvvmCross 4.x (MvvmCross.Binding.BindingContext): one fluent binding of a target; Apply creates it
// in the owner's binding context (once: a set's Apply skips the descriptions already applied).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using MvvmCross.Binding.Bindings;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxApplicable
    {
        void Apply();
    }

    public abstract class MvxBaseFluentBindingDescription<TTarget> : IMvxApplicable where TTarget : class
    {
        private readonly IMvxBindingContextOwner _bindingContextOwner;
        private bool _applied;

        protected MvxBaseFluentBindingDescription(IMvxBindingContextOwner bindingContextOwner, TTarget target)
        {
            _bindingContextOwner = bindingContextOwner;
            Target = target;
            BindingDescription = new MvxBindingDescription();
        }

        protected TTarget Target { get; private set; }

        protected MvxBindingDescription BindingDescription { get; private set; }

        public object ClearBindingKey { get; set; }

        public virtual void Apply()
        {
            if (_applied)
            {
                return;
            }

            _applied = true;
            MvxBindingContextOwnerExtensions.ContextOf(_bindingContextOwner).AddBinding(Target, BindingDescription, ClearBindingKey);
        }

        // "vm => vm.A.B[0]" -> "A.B[0]" (casts are skipped; indexer arguments are evaluated).
        protected static string PathOf(LambdaExpression expression)
        {
            var parts = new List<string>();
            var current = expression.Body;
            while (!(current is ParameterExpression))
            {
                switch (current)
                {
                    case UnaryExpression unary when unary.NodeType == ExpressionType.Convert
                                                   || unary.NodeType == ExpressionType.ConvertChecked
                                                   || unary.NodeType == ExpressionType.TypeAs:
                        current = unary.Operand;
                        break;
                    case MemberExpression member when member.Expression != null:
                        parts.Add("." + member.Member.Name);
                        current = member.Expression;
                        break;
                    case MethodCallExpression call when call.Method.Name == "get_Item" && call.Arguments.Count == 1 && call.Object != null:
                        parts.Add("[" + IndexText(call.Arguments[0]) + "]");
                        current = call.Object;
                        break;
                    case BinaryExpression binary when binary.NodeType == ExpressionType.ArrayIndex:
                        parts.Add("[" + IndexText(binary.Right) + "]");
                        current = binary.Left;
                        break;
                    default:
                        throw new ArgumentException("Binding expression not supported: " + expression, nameof(expression));
                }
            }

            parts.Reverse();
            return string.Concat(parts).TrimStart('.');
        }

        private static string IndexText(Expression index)
        {
            var value = Expression.Lambda(index).Compile().DynamicInvoke();
            return value is string text
                ? "'" + text.Replace("\\", "\\\\").Replace("'", "\\'") + "'"
                : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
