using Newtonsoft.Json;

namespace ZentaNo.Models
{
    public class DropDownItem
    {
        public const int DEFAULT_VALUE_ID = -1;
        public int Id { get; set; }
        public string Title { get; set; }
        public string Tag { get; set; }



        public override string ToString()
        {
            return Title;
        }

        public override bool Equals(object obj)
        {
            var item = obj as DropDownItem;
            if (item == null)
                return false;
            return item.Title == this.Title;
        }

        public override int GetHashCode()
        {
            return Title?.GetHashCode() ?? 0;
        }

        public string Amount
        {
            //  Setter is internal so that it
            //  can't be deserialised by JSON
            get; internal set;
        }

        public string Period
        {
            //  Setter is internal so that it
            //  can't be deserialised by JSON
            get; internal set;
        }
    }
}
