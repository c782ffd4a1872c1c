// Stand-in for MvvmValidation: RuleResult, what one validation rule returns.
using System.Collections.Generic;

namespace MvvmValidation
{
    public class RuleResult
    {
        private readonly List<string> _errors = new List<string>();

        private RuleResult()
        {
        }

        public IReadOnlyList<string> Errors => _errors;

        public static RuleResult Valid()
        {
            return new RuleResult();
        }

        public static RuleResult Invalid(string error)
        {
            var result = new RuleResult();
            result._errors.Add(error);
            return result;
        }

        public static RuleResult Assert(bool condition, string errorMessage)
        {
            return condition ? Valid() : Invalid(errorMessage);
        }
    }
}
