/*
 * Id and text pair whose display, equality and hash all come from TitleText; Id plays no part in
 * them.
 */
namespace ZentaNo.Models
{
    public class Title
    {
        public int Id { get; set; }
        public string TitleText { get; set; }

        public override string ToString()
        {
            return TitleText;
        }

        public override bool Equals(object obj)
        {
            Title other = obj as Title;
            if (other == null)
                return false;
            return other.TitleText == TitleText;
        }

        public override int GetHashCode()
        {
            // A null TitleText hashes to 0, matching Equals, under which two null texts are equal.
            if (TitleText == null)
                return 0;
            return TitleText.GetHashCode();
        }
    }
}
