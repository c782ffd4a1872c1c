// Stand-in for MvvmCross 4.x (MvvmCross.Binding.BindingContext): the fluent binding description:
// .For(target property) .To(source path) or .SourceDescribed(source text) .WithConversion(converter or name, parameter)
// .OneWay()/.TwoWay()/.OneWayToSource() and .Apply().
using System;
using System.Linq.Expressions;
using MvvmCross.Binding.Binders;
using MvvmCross.Platform.Converters;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxFluentBindingDescription<TTarget, TSource> : MvxBaseFluentBindingDescription<TTarget> where TTarget : class
    {
        public MvxFluentBindingDescription(IMvxBindingContextOwner bindingContextOwner, TTarget target)
            : base(bindingContextOwner, target)
        {
            BindingDescription.Source = string.Empty;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            BindingDescription.TargetName = targetPropertyName;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
        {
            return For(PathOf(targetProperty));
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePropertyPath)
        {
            BindingDescription.Source = sourcePropertyPath;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            return To(PathOf(sourceProperty));
        }

        // Source text as in binding text: "'Ref: ' + ReferenceNo", optionally followed by ", Converter=Name" and the like.
        public MvxFluentBindingDescription<TTarget, TSource> SourceDescribed(string sourceDescription)
        {
            MvxBindingTextParser.ParseSource(sourceDescription, BindingDescription);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            BindingDescription.Converter = null;
            BindingDescription.ConverterName = converterName;
            BindingDescription.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            BindingDescription.Converter = converter;
            BindingDescription.ConverterName = null;
            BindingDescription.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Mode(MvxBindingMode mode)
        {
            BindingDescription.Mode = mode;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> OneWay() => Mode(MvxBindingMode.OneWay);

        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() => Mode(MvxBindingMode.TwoWay);

        public MvxFluentBindingDescription<TTarget, TSource> OneWayToSource() => Mode(MvxBindingMode.OneWayToSource);
    }
}
