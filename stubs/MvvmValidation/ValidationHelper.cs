// Stand-in for MvvmValidation: ValidationHelper, the rules of a view model keyed by target name (the property's
// name, from a `() => Property` expression or nameof). Rules run in the order they were added; once a target has an
// error, its later rules are skipped in that run, so each target reports its first failing rule.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace MvvmValidation
{
    public class ValidationHelper
    {
        private readonly List<Rule> _rules = new List<Rule>();
        private int _suppressCount;

        public bool IsValidationSuspended => _suppressCount > 0;

        public void AddRule(Expression<Func<object>> targetExpression, Func<RuleResult> validateDelegate)
        {
            AddRule(GetTargetName(targetExpression), validateDelegate);
        }

        public void AddRule(string targetName, Func<RuleResult> validateDelegate)
        {
            _rules.Add(new Rule(targetName, validateDelegate));
        }

        // The target is valid when its value is not null and, for a string, not empty or white space.
        public void AddRequiredRule(Expression<Func<object>> propertyExpression, string errorMessage)
        {
            var getValue = propertyExpression.Compile();
            AddRule(GetTargetName(propertyExpression), () =>
            {
                var value = getValue();
                var isSet = value is string text ? !string.IsNullOrWhiteSpace(text) : value != null;
                return RuleResult.Assert(isSet, errorMessage);
            });
        }

        public ValidationResult Validate(Expression<Func<object>> targetExpression)
        {
            return Validate(GetTargetName(targetExpression));
        }

        public ValidationResult Validate(string targetName)
        {
            return Run(_rules.Where(x => x.Target == targetName));
        }

        public ValidationResult ValidateAll()
        {
            return Run(_rules);
        }

        // While the returned object is not disposed, validation is off and every result is valid.
        public IDisposable SuppressValidation()
        {
            _suppressCount++;
            return new Suppression(this);
        }

        private ValidationResult Run(IEnumerable<Rule> rules)
        {
            var result = new ValidationResult();
            if (IsValidationSuspended)
            {
                return result;
            }
            foreach (var rule in rules.ToList())
            {
                if (result.HasErrorsFor(rule.Target))
                {
                    continue;
                }
                foreach (var error in rule.Validate().Errors)
                {
                    result.AddError(rule.Target, error);
                }
            }
            return result;
        }

        private static string GetTargetName(Expression<Func<object>> expression)
        {
            var body = expression.Body;
            if (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }
            if (body is MemberExpression member)
            {
                return member.Member.Name;
            }
            throw new ArgumentException("The expression must name a property, as in () => Property.", nameof(expression));
        }

        private sealed class Rule
        {
            private readonly Func<RuleResult> _validate;

            public Rule(string target, Func<RuleResult> validate)
            {
                Target = target;
                _validate = validate;
            }

            public string Target { get; }

            public RuleResult Validate()
            {
                return _validate();
            }
        }

        private sealed class Suppression : IDisposable
        {
            private ValidationHelper _owner;

            public Suppression(ValidationHelper owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                if (_owner != null)
                {
                    _owner._suppressCount--;
                    _owner = null;
                }
            }
        }
    }
}
