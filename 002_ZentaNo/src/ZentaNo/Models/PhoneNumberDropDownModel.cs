/*
 * Pairs an id, a department, a subject and a phone number. Display text, equality and hash code
 * are all derived from the department's enum description.
 */
using ZentaNo.Enumerations;
using ZentaNo.Helpers;

namespace ZentaNo.Models
{
    public class PhoneNumberDropDownModel
    {
        public int Id { get; set; }
        public ConsumerFacingDepartmentTypes Department { get; set; }
        public GetHelpPhoneSubjectType Subject { get; set; }
        public string PhoneNumber { get; set; }
        public string Title
        {
            get
            {
                return EnumHelper<ConsumerFacingDepartmentTypes>.GetDescription(Department);
            }
        }

        /// <summary>
        /// Id, Subject and PhoneNumber are ignored: two entries for the same Department compare
        /// equal and share a hash, so deduplication keeps one entry per department.
        /// </summary>
        public override bool Equals(object obj)
        {
            var item = obj as PhoneNumberDropDownModel;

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
