/*
 * Pairs a department and subject with an email address, and bases its display text, equality and
 * hash code on the subject's enum description.
 */
using ZentaNo.Enumerations;
using ZentaNo.Helpers;

namespace ZentaNo.Models
{
    public class EmailAddressModel
    {
        public DepartmentTypes Department { get; set; }
        public GetHelpEmailSubjectType Subject { get; set; }
        public string EmailAddress { get; set; }
        public string Title
        {
            get
            {
                return EnumHelper<GetHelpEmailSubjectType>.GetDescription(Subject);
            }
        }

        /// <summary>
        /// Equality ignores Department and EmailAddress. Two entries with the same Subject
        /// description are equal, so a HashSet or Distinct keeps only one of them.
        /// </summary>
        public override bool Equals(object obj)
        {
            var item = obj as EmailAddressModel;

            if (item == null)
                return false;

            return item.Title == this.Title;
        }

        public override int GetHashCode()
        {
            if (this.Title == null)
                return 0;
            return this.Title.GetHashCode();
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
