// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Support.V7.RecyclerView): the view holder of one recycler item, with the
// item's binding context (DataContext = the item; DelayBind runs once it is set). A tap on the item view runs Click
// with the item.
using System;
using System.Windows.Input;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using RecyclerViewWidget = Android.Support.V7.Widget.RecyclerView;

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    public interface IMvxRecyclerViewHolder : IMvxBindingContextOwner
    {
        object DataContext { get; set; }

        ICommand Click { get; set; }

        void OnViewRecycled();
    }

    public class MvxRecyclerViewHolder : RecyclerViewWidget.ViewHolder, IMvxRecyclerViewHolder
    {
        private ICommand _click;
        private bool _clickSubscribed;

        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView)
        {
            BindingContext = context;
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        /// <summary>
        /// The holder here has only Click, unlike the MvvmCross holder, which also has a LongClick
        /// command that runs with the item on a long press.
        /// </summary>
        public ICommand Click
        {
            get
            {
                return _click;
            }

            set
            {
                _click = value;
                if (_click != null && !_clickSubscribed)
                {
                    ItemView.Click += OnItemViewClick;
                    _clickSubscribed = true;
                }
            }
        }

        public virtual void OnViewRecycled()
        {
            DataContext = null;
        }

        private void OnItemViewClick(object sender, EventArgs e)
        {
            Execute(_click);
        }

        private void Execute(ICommand command)
        {
            var item = DataContext;
            if (command != null && command.CanExecute(item))
            {
                command.Execute(item);
            }
        }
    }
}
