// Stand-in for android.view.LayoutInflater: builds a real view tree from the app's layout file
// (Resources/layout/<name>.axml). Each element becomes a view: short names are Android widgets (TextView, Button,
// LinearLayout, ...), dotted names are looked up by reflection among the loaded assemblies (support widgets, app
// controls, MvvmCross views; Java-style lower-case package names match too) and made with their (Context,
// IAttributeSet) constructor. <include>, <merge>, <fragment> and <requestFocus> are handled. A factory (Factory2 /
// Factory) is asked first for each element, and the static ViewInflated hook sees every view made with its attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message)
        {
        }
    }

    public class ViewInflatedEventArgs : EventArgs
    {
        public ViewInflatedEventArgs(View view, IAttributeSet attrs)
        {
            View = view;
            Attributes = attrs;
        }

        public View View { get; }

        public IAttributeSet Attributes { get; }
    }

    // Implemented by activities: makes the fragment of a <fragment> element and gives its view.
    internal interface IFragmentTagHost
    {
        View CreateFragmentView(View parent, string className, IAttributeSet attrs);
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly object _typesLock = new object();
        private static Dictionary<string, Type> _types;
        private static int _assemblyCount;

        protected internal LayoutInflater(Context context)
        {
            Context = context;
        }

        protected LayoutInflater(LayoutInflater original, Context newContext)
        {
            Context = newContext;
            if (original != null)
            {
                Factory = original.Factory;
                Factory2 = original.Factory2;
            }
        }

        public Context Context { get; }

        /// <summary>
        /// Setting a factory again just replaces it here, whereas Android throws
        /// IllegalStateException once a factory has been set.
        /// </summary>
        public IFactory Factory { get; set; }

        /// <summary>
        /// Setting Factory2 leaves Factory as it was here; Android's setFactory2 sets both.
        /// </summary>
        public IFactory2 Factory2 { get; set; }

        // Sees every view the inflater makes, with the element's attributes (after its constructor ran).
        public static event EventHandler<ViewInflatedEventArgs> ViewInflated;

        public static LayoutInflater From(Context context)
        {
            var inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            // Android throws AssertionError with this message; this stub throws
            // IllegalStateException instead.
            if (inflater == null)
                throw new Java.Lang.IllegalStateException("LayoutInflater not found.");
            return inflater;
        }

        public virtual LayoutInflater CloneInContext(Context newContext) => new LayoutInflater(this, newContext);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            if (resource >> 16 == 0x0109)
                return InflateFrameworkLayout(resource, root, attachToRoot);
            var document = Resources.Document(resource, "layout");
            return Inflate(document.Root, root, attachToRoot);
        }

        private View Inflate(XElement element, ViewGroup root, bool attachToRoot)
        {
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                // With <merge>, the root's FinishInflate runs after its new children here; Android
                // does not call onFinishInflate on the root in that case.
                InflateChildren(element, root);
                return root;
            }
            var attrs = AttributesOf(element);
            var view = CreateViewFromTag(root, element.Name.LocalName, attrs);
            ViewGroup.LayoutParams layoutParams = null;
            if (root != null)
            {
                layoutParams = root.GenerateLayoutParams(attrs);
                if (!attachToRoot)
                    view.LayoutParameters = layoutParams;
            }
            InflateChildren(element, view as ViewGroup);
            if (root != null && attachToRoot)
            {
                root.AddView(view, layoutParams);
                return root;
            }
            return view;
        }

        private void InflateChildren(XElement element, ViewGroup parent)
        {
            // A view that is not a ViewGroup leaves here, so its OnFinishInflate never runs in
            // this stub; Android calls onFinishInflate on every view it inflates.
            if (parent == null)
                return;
            var requestFocus = false;
            foreach (var child in element.Elements())
            {
                var name = child.Name.LocalName;
                switch (name)
                {
                    case "requestFocus":
                        requestFocus = true;
                        break;
                    case "include":
                        InflateInclude(child, parent);
                        break;
                    case "fragment":
                        InflateFragment(child, parent);
                        break;
                    default:
                        var attrs = AttributesOf(child);
                        var view = CreateViewFromTag(parent, name, attrs);
                        var layoutParams = parent.GenerateLayoutParams(attrs);
                        InflateChildren(child, view as ViewGroup);
                        parent.AddView(view, layoutParams);
                        break;
                }
            }
            parent.FinishInflate();
            if (requestFocus)
                parent.RequestFocus();
        }

        private void InflateInclude(XElement element, ViewGroup parent)
        {
            var attrs = AttributesOf(element);
            var layout = attrs.GetAttributeValue(null, "layout");
            var layoutId = layout == null ? 0 : ResourceTable.ResolveReference(layout);
            if (layoutId == 0)
                throw new InflateException("You must specify a valid layout reference. The layout ID " + layout + " is not valid.");
            var included = Resources.Document(layoutId, "layout").Root;
            if (included.Name.LocalName == "merge")
            {
                InflateChildren(included, parent);
                return;
            }
            var includedAttrs = AttributesOf(included);
            var view = CreateViewFromTag(parent, included.Name.LocalName, includedAttrs);
            // Only the include's layout_width decides whose attributes give the layout parameters
            // here; Android tries the include's attributes first and falls back to the included
            // root's when either layout_width or layout_height is missing.
            var layoutParams = attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "layout_width") != null
                ? parent.GenerateLayoutParams(attrs)
                : parent.GenerateLayoutParams(includedAttrs);
            InflateChildren(included, view as ViewGroup);
            var id = attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "id");
            if (id != null)
                view.Id = ResourceTable.ResolveReference(id);
            var visibility = attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "visibility");
            if (visibility == "gone")
                view.Visibility = ViewStates.Gone;
            else if (visibility == "invisible")
                view.Visibility = ViewStates.Invisible;
            parent.AddView(view, layoutParams);
        }

        private void InflateFragment(XElement element, ViewGroup parent)
        {
            var attrs = AttributesOf(element);
            var className = attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "name") ?? attrs.ClassAttribute;
            var host = FindFragmentHost(Context);
            if (host == null)
                throw new InflateException("<fragment> needs an activity to hold the fragment " + className);
            var view = host.CreateFragmentView(parent, className, attrs);
            parent.AddView(view, parent.GenerateLayoutParams(attrs));
        }

        private static IFragmentTagHost FindFragmentHost(Context context)
        {
            while (context != null)
            {
                if (context is IFragmentTagHost host)
                    return host;
                context = (context as ContextWrapper)?.BaseContext;
            }
            return null;
        }

        private View CreateViewFromTag(View parent, string name, IAttributeSet attrs)
        {
            if (name == "view")
                name = attrs.ClassAttribute;
            View view = null;
            if (Factory2 != null)
                view = Factory2.OnCreateView(parent, name, Context, attrs);
            else if (Factory != null)
                view = Factory.OnCreateView(name, Context, attrs);
            if (view == null)
                view = name.Contains('.') ? CreateView(name, null, attrs) : OnCreateView(parent, name, attrs);
            if (view.InflatedAttributes == null)
                view.InflatedAttributes = attrs;
            ViewInflated?.Invoke(this, new ViewInflatedEventArgs(view, attrs));
            return view;
        }

        protected virtual View OnCreateView(View parent, string name, IAttributeSet attrs) => OnCreateView(name, attrs);

        protected virtual View OnCreateView(string name, IAttributeSet attrs) => CreateView(name, "android.widget.", attrs);

        // Makes the view of a layout element by its class name (prefix + name), with its (Context, IAttributeSet)
        // constructor.
        public View CreateView(string name, string prefix, IAttributeSet attrs)
        {
            var type = FindViewType(name, prefix);
            if (type == null)
                throw new InflateException("Error inflating class " + name + ": no such view class is loaded");
            return CreateView(type, Context, attrs);
        }

        internal static View CreateView(Type type, Context context, IAttributeSet attrs)
        {
            var constructor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(Context), typeof(IAttributeSet) }, null);
            if (constructor == null)
                throw new InflateException("Error inflating class " + type.FullName + ": it has no (Context, IAttributeSet) constructor");
            try
            {
                return (View)constructor.Invoke(new object[] { context, attrs });
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                // An exception from the view's constructor comes out unwrapped here; Android wraps
                // it in an InflateException.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // A view class by layout name: "TextView" among the framework's widget namespaces, "a.b.C" among all loaded
        // classes by full name (case-insensitive, so Java package names match) or by [Register] Java name.
        internal static Type FindViewType(string name, string prefix)
        {
            var types = TypeIndex();
            if (!name.Contains('.'))
            {
                foreach (var ns in new[] { prefix, "android.widget.", "android.view.", "android.webkit.", "android.app." })
                {
                    if (ns != null && types.TryGetValue((ns + name).ToLowerInvariant(), out var shortType))
                        return shortType;
                }
                return null;
            }
            var key = ((prefix ?? "") + name).Replace('$', '.').ToLowerInvariant();
            if (types.TryGetValue(key, out var type))
                return type;
            if (key.StartsWith("com.google."))
                return types.TryGetValue(key.Substring(11), out type) ? type : null;
            return null;
        }

        internal static Type FindClass(string name) => FindViewType(name, null);

        private static Dictionary<string, Type> TypeIndex()
        {
            lock (_typesLock)
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                if (_types != null && assemblies.Length == _assemblyCount)
                    return _types;
                var types = new Dictionary<string, Type>();
                foreach (var assembly in assemblies)
                {
                    if (assembly.IsDynamic)
                        continue;
                    Type[] exported;
                    try
                    {
                        exported = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        exported = e.Types.Where(t => t != null).ToArray();
                    }
                    foreach (var type in exported)
                    {
                        if (!type.IsClass || type.IsAbstract || type.IsGenericTypeDefinition || !typeof(Java.Lang.Object).IsAssignableFrom(type))
                            continue;
                        var fullName = type.FullName.Replace('+', '.').ToLowerInvariant();
                        if (!types.ContainsKey(fullName))
                            types[fullName] = type;
                        var register = type.GetCustomAttribute<RegisterAttribute>(false);
                        if (register != null)
                        {
                            var javaName = register.Name.Replace('/', '.').Replace('$', '.').ToLowerInvariant();
                            if (!types.ContainsKey(javaName))
                                types[javaName] = type;
                        }
                    }
                }
                _types = types;
                _assemblyCount = assemblies.Length;
                return types;
            }
        }

        private View InflateFrameworkLayout(int resource, ViewGroup root, bool attachToRoot)
        {
            // Any resource routed here becomes one empty TextView with the text1 id, whatever
            // layout it names; Android inflates that layout's own views.
            var text = new TextView(Context) { Id = global::Android.Resource.Id.Text1 };
            if (root == null)
                return text;
            if (attachToRoot)
            {
                root.AddView(text);
                return root;
            }
            text.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            return text;
        }

        internal static IAttributeSet AttributesOf(XElement element)
        {
            var attributes = element.Attributes()
                .Where(a => !a.IsNamespaceDeclaration)
                .Select(a => (a.Name.NamespaceName, a.Name.LocalName, a.Value));
            return new XmlAttributeSet(element.Name.LocalName, attributes);
        }

        public interface IFactory : IJavaObject
        {
            View OnCreateView(string name, Context context, IAttributeSet attrs);
        }

        public interface IFactory2 : IFactory
        {
            View OnCreateView(View parent, string name, Context context, IAttributeSet attrs);
        }
    }
}
