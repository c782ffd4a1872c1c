// Stand-in for android.view menus: the options menu an activity or fragment fills (IMenu, IMenuItem) and the inflater
// that reads the app's Resources/menu/<name>.xml.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        Java.Lang.ICharSequence TitleFormatted { get; }

        bool IsVisible { get; }

        IMenuItem SetVisible(bool visible);
    }

    public interface IMenu : IJavaObject
    {
        int Size();

        IMenuItem GetItem(int index);

        IMenuItem FindItem(int id);

        IMenuItem Add(int groupId, int itemId, int order, string title);

        void Clear();
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int groupId, int itemId, string title)
        {
            GroupId = groupId;
            ItemId = itemId;
            Title = title;
        }

        public int ItemId { get; }

        public int GroupId { get; }

        public string Title { get; private set; }

        public Java.Lang.ICharSequence TitleFormatted => Title == null ? null : new Java.Lang.String(Title);

        public bool IsVisible { get; private set; } = true;

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }

        public override string ToString() => Title ?? ResourceTable.NameOf(ItemId);
    }

    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        private readonly List<IMenuItem> _items = new List<IMenuItem>();

        public int Size() => _items.Count;

        public IMenuItem GetItem(int index) => _items[index];

        public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            // The order argument is ignored, and items stay in the order they were added; Android
            // places each item by its order value.
            var item = new MenuItem(groupId, itemId, title);
            _items.Add(item);
            return item;
        }

        public void Clear() => _items.Clear();
    }

    public class MenuInflater : Java.Lang.Object
    {
        private readonly Context _context;

        public MenuInflater(Context context)
        {
            _context = context;
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            var root = Resources.Document(menuRes, "menu").Root;
            // Items inside a submenu are added flat to this one menu here, whereas Android builds
            // a submenu for them.
            foreach (var item in root.Descendants("item"))
            {
                var attrs = LayoutInflater.AttributesOf(item);
                var id = attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "id");
                var added = menu.Add(0, id == null ? 0 : ResourceTable.ResolveReference(id), 0,
                    Resources.ResolveText(attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "title")));
                if (attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "visible") == "false")
                    added.SetVisible(false);
            }
        }
    }
}
